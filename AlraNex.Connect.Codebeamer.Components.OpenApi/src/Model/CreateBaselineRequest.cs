using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// CreateBaselineRequest
    /// </summary>
    [DataContract(Name = "CreateBaselineRequest")]
    public partial class CreateBaselineRequest
    {
    }
}

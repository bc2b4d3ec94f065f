using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// CreateTestRunRequest
    /// </summary>
    [DataContract(Name = "CreateTestRunRequest")]
    public partial class CreateTestRunRequest
    {
    }
}

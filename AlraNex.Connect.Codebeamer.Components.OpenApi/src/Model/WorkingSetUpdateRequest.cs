using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// WorkingSetUpdateRequest
    /// </summary>
    [DataContract(Name = "WorkingSetUpdateRequest")]
    public partial class WorkingSetUpdateRequest
    {
    }
}

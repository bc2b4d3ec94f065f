using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// WorkingSetItemsMappingRequest
    /// </summary>
    [DataContract(Name = "WorkingSetItemsMappingRequest")]
    public partial class WorkingSetItemsMappingRequest
    {
    }
}

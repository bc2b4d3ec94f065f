using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// TraceabilityResult
    /// </summary>
    [DataContract(Name = "TraceabilityResult")]
    public partial class TraceabilityResult
    {
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// TrackerFilteringRequest
    /// </summary>
    [DataContract(Name = "TrackerFilteringRequest")]
    public partial class TrackerFilteringRequest
    {
    }
}

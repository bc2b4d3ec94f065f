using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// TrackerItemRelationsResult
    /// </summary>
    [DataContract(Name = "TrackerItemRelationsResult")]
    public partial class TrackerItemRelationsResult
    {
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// TrackerItemReview
    /// </summary>
    [DataContract(Name = "TrackerItemReview")]
    public partial class TrackerItemReview
    {
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// BatchGetTrackerItemReviewsRequest
    /// </summary>
    [DataContract(Name = "BatchGetTrackerItemReviewsRequest")]
    public partial class BatchGetTrackerItemReviewsRequest
    {
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// DefaultBackgroundJobStatusInfo
    /// </summary>
    [DataContract(Name = "DefaultBackgroundJobStatusInfo")]
    public partial class DefaultBackgroundJobStatusInfo : AbstractBackgroundJobStatusInfo
    {
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// DependencyFinderJobStatusInfo
    /// </summary>
    [DataContract(Name = "DependencyFinderJobStatusInfo")]
    public partial class DependencyFinderJobStatusInfo : AbstractBackgroundJobStatusInfo
    {
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// UpdateTrackerItemTableField
    /// </summary>
    [DataContract(Name = "UpdateTrackerItemTableField")]
    public partial class UpdateTrackerItemTableField
    {
    }
}

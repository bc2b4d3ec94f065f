using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// TrackerItemFieldAccessibilityList
    /// </summary>
    [DataContract(Name = "TrackerItemFieldAccessibilityList")]
    public partial class TrackerItemFieldAccessibilityList
    {
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// TrackerChoiceField
    /// </summary>
    [DataContract(Name = "TrackerChoiceField")]
    public partial class TrackerChoiceField : AbstractField
    {
    }
}

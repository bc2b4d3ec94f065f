using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// DurationField
    /// </summary>
    [DataContract(Name = "DurationField")]
    public partial class DurationField : AbstractField
    {
    }
}

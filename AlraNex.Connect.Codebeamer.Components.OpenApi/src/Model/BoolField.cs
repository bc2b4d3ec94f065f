using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// BoolField
    /// </summary>
    [DataContract(Name = "BoolField")]
    public partial class BoolField : AbstractField
    {
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// ColorField
    /// </summary>
    [DataContract(Name = "ColorField")]
    public partial class ColorField : AbstractField
    {
    }
}

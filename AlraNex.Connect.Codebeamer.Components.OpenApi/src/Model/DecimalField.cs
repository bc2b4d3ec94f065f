using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// DecimalField
    /// </summary>
    [DataContract(Name = "DecimalField")]
    public partial class DecimalField : AbstractField
    {
    }
}

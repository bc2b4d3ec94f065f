using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// TextField
    /// </summary>
    [DataContract(Name = "TextField")]
    public partial class TextField : AbstractField
    {
    }
}

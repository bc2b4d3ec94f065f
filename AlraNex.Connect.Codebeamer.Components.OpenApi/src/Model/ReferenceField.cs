using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// ReferenceField
    /// </summary>
    [DataContract(Name = "ReferenceField")]
    public partial class ReferenceField : AbstractField
    {
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// IntegerField
    /// </summary>
    [DataContract(Name = "IntegerField")]
    public partial class IntegerField : AbstractField
    {
    }
}

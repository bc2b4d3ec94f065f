using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// UserChoiceField
    /// </summary>
    [DataContract(Name = "UserChoiceField")]
    public partial class UserChoiceField : AbstractField
    {
    }
}

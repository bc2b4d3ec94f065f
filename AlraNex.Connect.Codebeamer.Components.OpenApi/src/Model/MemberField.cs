using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// MemberField
    /// </summary>
    [DataContract(Name = "MemberField")]
    public partial class MemberField : AbstractField
    {
    }
}

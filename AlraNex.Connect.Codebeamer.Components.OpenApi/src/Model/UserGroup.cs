using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// UserGroup
    /// </summary>
    [DataContract(Name = "UserGroup")]
    public partial class UserGroup
    {
    }
}

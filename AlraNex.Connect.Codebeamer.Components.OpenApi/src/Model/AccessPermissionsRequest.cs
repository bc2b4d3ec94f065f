using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// AccessPermissionsRequest
    /// </summary>
    [DataContract(Name = "AccessPermissionsRequest")]
    public partial class AccessPermissionsRequest
    {
    }
}

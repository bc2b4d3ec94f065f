using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// WorkingSetPermissionRequest
    /// </summary>
    [DataContract(Name = "WorkingSetPermissionRequest")]
    public partial class WorkingSetPermissionRequest
    {
    }
}

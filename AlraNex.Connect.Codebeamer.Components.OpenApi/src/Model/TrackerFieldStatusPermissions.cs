using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// TrackerFieldStatusPermissions
    /// </summary>
    [DataContract(Name = "TrackerFieldStatusPermissions")]
    public partial class TrackerFieldStatusPermissions
    {
    }
}

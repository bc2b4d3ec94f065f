using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Extension
{
    /// <summary>
    /// TrackerPermissions
    /// </summary>
    [DataContract(Name = "TrackerPermissions")]
    public partial class TrackerPermissions
    {
        /// <summary>
        /// Gets or Sets Fields
        /// </summary>
        [DataMember(Name = "fields", EmitDefaultValue = false)]
        public List<TrackerFieldPermissionItem> Fields { get; set; }
    }
}

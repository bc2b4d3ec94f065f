using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// TrackerConfiguration
    /// </summary>
    [DataContract(Name = "TrackerConfiguration")]
    public partial class TrackerConfiguration
    {
        /// <summary>
        /// Gets or Sets Tracker
        /// </summary>
        [DataMember(Name = "tracker", EmitDefaultValue = false)]
        public TrackerReference Tracker { get; set; }

        /// <summary>
        /// Gets or Sets Fields
        /// </summary>
        [DataMember(Name = "fields", EmitDefaultValue = false)]
        public List<AbstractField> Fields { get; set; }
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// TrackerItemChoiceField
    /// </summary>
    [DataContract(Name = "TrackerItemChoiceField")]
    public partial class TrackerItemChoiceField : AbstractField
    {
        /// <summary>
        /// Gets or Sets Domain
        /// </summary>
        [DataMember(Name = "domain", EmitDefaultValue = false)]
        public string Domain { get; set; }

        /// <summary>
        /// Gets or Sets ReferencedTrackers
        /// </summary>
        [DataMember(Name = "referencedTrackers", EmitDefaultValue = false)]
        public List<TrackerReference> ReferencedTrackers { get; set; }

        /// <summary>
        /// Gets or Sets MultipleValues
        /// </summary>
        [DataMember(Name = "multipleValues", EmitDefaultValue = true)]
        public bool MultipleValues { get; set; }
    }
}

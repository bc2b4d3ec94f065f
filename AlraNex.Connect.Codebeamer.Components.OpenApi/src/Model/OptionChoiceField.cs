using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// OptionChoiceField
    /// </summary>
    [DataContract(Name = "OptionChoiceField")]
    public partial class OptionChoiceField : AbstractField
    {
        /// <summary>
        /// Gets or Sets Options
        /// </summary>
        [DataMember(Name = "options", EmitDefaultValue = false)]
        public List<ChoiceOptionReference> Options { get; set; }

        /// <summary>
        /// Gets or Sets MultipleValues
        /// </summary>
        [DataMember(Name = "multipleValues", EmitDefaultValue = true)]
        public bool MultipleValues { get; set; }
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// TrackerType
    /// </summary>
    [DataContract(Name = "TrackerType")]
    public partial class TrackerType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TrackerType" /> class.
        /// </summary>
        public TrackerType()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackerType" /> class.
        /// </summary>
        public TrackerType(int id = default, string name = default)
        {
            this.Id = id;
            this.Name = name;
        }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int Id { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// TrackerItemRevision
    /// </summary>
    [DataContract(Name = "TrackerItemRevision")]
    public partial class TrackerItemRevision
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TrackerItemRevision" /> class.
        /// </summary>
        public TrackerItemRevision()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackerItemRevision" /> class.
        /// </summary>
        public TrackerItemRevision(int id = default, int version = default)
        {
            this.Id = id;
            this.Version = version;
        }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int Id { get; set; }

        /// <summary>
        /// Gets or Sets Version
        /// </summary>
        [DataMember(Name = "version", EmitDefaultValue = false)]
        public int Version { get; set; }
    }
}

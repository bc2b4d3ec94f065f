using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// TrackerTypeReference
    /// </summary>
    [DataContract(Name = "TrackerTypeReference")]
    public partial class TrackerTypeReference : AbstractReference
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TrackerTypeReference" /> class.
        /// </summary>
        public TrackerTypeReference()
        {
            this.Type = "TrackerTypeReference";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackerTypeReference" /> class.
        /// </summary>
        public TrackerTypeReference(int id = default, string name = default, string type = default, int commonItemId = default)
        {
            this.Id = id;
            this.Name = name;
            this.Type = type ?? "TrackerTypeReference";
            this.CommonItemId = commonItemId;
        }
    }
}

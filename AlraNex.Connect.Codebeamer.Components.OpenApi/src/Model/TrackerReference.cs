using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// TrackerReference
    /// </summary>
    [DataContract(Name = "TrackerReference")]
    public partial class TrackerReference : AbstractReference
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TrackerReference" /> class.
        /// </summary>
        public TrackerReference()
        {
            this.Type = "TrackerReference";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackerReference" /> class.
        /// </summary>
        public TrackerReference(int id = default, string name = default, string type = default, int commonItemId = default)
        {
            this.Id = id;
            this.Name = name;
            this.Type = type ?? "TrackerReference";
            this.CommonItemId = commonItemId;
        }
    }
}

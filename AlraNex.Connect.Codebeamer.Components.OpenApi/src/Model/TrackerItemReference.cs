using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// TrackerItemReference
    /// </summary>
    [DataContract(Name = "TrackerItemReference")]
    public partial class TrackerItemReference : AbstractReference
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TrackerItemReference" /> class.
        /// </summary>
        public TrackerItemReference()
        {
            this.Type = "TrackerItemReference";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackerItemReference" /> class.
        /// </summary>
        public TrackerItemReference(int id = default, string name = default, string type = default, int commonItemId = default)
        {
            this.Id = id;
            this.Name = name;
            this.Type = type ?? "TrackerItemReference";
            this.CommonItemId = commonItemId;
        }
    }
}

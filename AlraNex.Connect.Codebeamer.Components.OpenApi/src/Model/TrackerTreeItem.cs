using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JsonSubTypes;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Model
{
    /// <summary>
    /// TrackerTreeItem
    /// </summary>
    [DataContract(Name = "TrackerTreeItem")]
    public partial class TrackerTreeItem
    {
        /// <summary>
        /// Gets or Sets Text
        /// </summary>
        [DataMember(Name = "text", EmitDefaultValue = false)]
        public string Text { get; set; }

        /// <summary>
        /// Gets or Sets TrackerId
        /// </summary>
        [DataMember(Name = "trackerId", EmitDefaultValue = false)]
        public int? TrackerId { get; set; }

        /// <summary>
        /// Gets or Sets Items
        /// </summary>
        [DataMember(Name = "children", EmitDefaultValue = false)]
        public TrackerTreeItem[] Items { get; set; }

        /// <summary>
        /// Gets or Sets IsFolder
        /// </summary>
        [DataMember(Name = "isFolder", EmitDefaultValue = true)]
        public bool IsFolder { get; set; }

        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [DataMember(Name = "type", EmitDefaultValue = false)]
        public string Type { get; set; }

        /// <summary>
        /// True when this node or a node below it holds a tracker.
        /// </summary>
        [JsonIgnore]
        public bool TrackersExists { get; private set; }

        /// <summary>
        /// Sets <see cref="TrackersExists"/> from the tracker of this node and the flags of its child nodes.
        /// </summary>
        public void CheckForTrackers()
        {
            TrackersExists = TrackerId.HasValue || (Items != null && Array.Exists(Items, i => i.TrackerId.HasValue || i.TrackersExists));
        }
    }
}

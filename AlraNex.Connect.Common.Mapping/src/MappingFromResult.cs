namespace AlraNex.Connect.Common.Mapping
{

    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public record MappingFromResult
    {
        /// Defines whether entity should be created or updated
        public bool Exists { get; set; }

        /// UniqueMint type of entity
        public string ExternalType { get; set; }

        /// List of all the property values for the entity
        public IEnumerable<ExternalPropertyItem> PropertyValues { get; set; }

        /// Property mapping rule which should be used for update
        public IEnumerable<PropertyItem> PropertyMappings { get; set; }

        /// UnqiueMint field which define the link
        public string LinkField { get; set; }

        /// Defines whether LinkField is the source of relation or target
        public bool LinkIsReversed { get; set; }

        /// Stereotypes which should be applied to the entity
        public IEnumerable<string> Stereotypes { get; set; }

        /// <summary>
        /// Starts every text and sequence property empty rather than null, so the debugger display
        /// and callers can join and count them without null checks.
        /// </summary>
        public MappingFromResult()
        {
            this.ExternalType = string.Empty;
            this.PropertyValues = Enumerable.Empty<ExternalPropertyItem>();
            this.PropertyMappings = Enumerable.Empty<PropertyItem>();
            this.LinkField = string.Empty;
            this.Stereotypes = Enumerable.Empty<string>();
        }

        /// <summary>
        /// Counts PropertyMappings by enumerating it, and joins PropertyValues through each item's
        /// ToString, so a lazy sequence is evaluated each time this is shown.
        /// </summary>
        private string DebuggerDisplay =>
        $"LinkField={this.LinkField}{(this.LinkIsReversed ? " (Reversed)" : "")}, ExternalType={this.ExternalType}, PropertyValues=[{string.Join(", ", this.PropertyValues)}], PropertyMappings.Count={this.PropertyMappings.Count()}";
    }
}

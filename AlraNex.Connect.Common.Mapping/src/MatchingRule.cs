/*
 * Holds one mapping rule: a list of external property items, a list of MyUml property items, the
 * section the rule was read from, and its source line and position from XmlLineInfo. An instance
 * is built either by the XML serializer through the parameterless constructor, which fills both
 * lists through the XmlElement attributes, or from an XElement by reading its child elements.
 * IsMappingRuleValid checks that the properties a section needs are present, and ToDisplayString
 * renders the rule for messages.
 */
namespace AlraNex.Connect.Common.Mapping
{
	using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Xml.Linq;
    using System.Xml.Serialization;

    [DebuggerDisplay("{DebuggerDisplay,nq} ({" + nameof(LineNumber) + "}," + "{" + nameof(LinePosition) + "})")]
	public class MatchingRule : XmlLineInfo
	{
	    private const string ExternalPropertyKey = "externalProperty";
        private const string MyUmlPropertyKey = "myumlProperty";

        private List<ExternalPropertyItem> _externalProperties;

		private List<MyUmlPropertyItem> _myUmlProperties;

        /// <summary>
        /// Stays Undefined for instances the serializer creates, because that path uses the
        /// parameterless constructor and RuleSection is not serialized.
        /// </summary>
        private readonly MappingSection _ruleSection = MappingSection.Undefined;

        /// <summary>
        /// Required by serializer.
        /// </summary>
        public MatchingRule() : base(null)
        {
			// Both lists start empty so that IsMappingRuleValid and FullString can call Any and
			// Select on a freshly built rule.
			ExternalProperties = new List<ExternalPropertyItem>();
			MyUmlProperties = new List<MyUmlPropertyItem>();
        }

        public MatchingRule(MappingSection section) : this()
        {
            _ruleSection = section;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MatchingRule"/> class.
        /// </summary>
        /// <param name="element">The element.</param>
        public MatchingRule(XElement element, MappingSection section) : base(element)
		{
            _ruleSection = MappingSection.Undefined;
            // Each child element with the given name becomes one item, in document order; a null
            // element gives empty lists instead of null.
            ExternalProperties = element?.Elements(ExternalPropertyKey).Select(x => new ExternalPropertyItem(x)).ToList() ?? new List<ExternalPropertyItem>();
			MyUmlProperties = element?.Elements(MyUmlPropertyKey).Select(x => new MyUmlPropertyItem(x)).ToList() ?? new List<MyUmlPropertyItem>();
            _ruleSection = section;
        }

		/// <summary>
		/// Gets or sets the external property.
		/// </summary>
		/// <value>The external property.</value>
		[XmlElement(ExternalPropertyKey)]
		public List<ExternalPropertyItem> ExternalProperties
		{
			get { return _externalProperties; }
			set { _externalProperties = value; }
		}

		/// <summary>
		/// Gets or sets the myuml property.
		/// </summary>
		/// <value>The myuml property.</value>
		[XmlElement(MyUmlPropertyKey)]
		public List<MyUmlPropertyItem> MyUmlProperties
		{
			get { return _myUmlProperties; }
			set { _myUmlProperties = value; }
		}

        /// <summary>
        /// Mapping can be either in "Model" or "Diagram" section.
        /// Lookups are stored in "Model" section.
        /// </summary>
        [XmlIgnore]
		public MappingSection RuleSection => _ruleSection;

        /// <summary>
        /// Link rules need an external property named Map.LinkField; all other sections need an
        /// external Map.ObjectType, and import mappings also accept any external value starting
        /// with "=IS:" or "=HAS:". Every section also needs a MyUml Map.ObjectType property.
        /// </summary>
        public bool IsMappingRuleValid(MappingSection section, bool isExportMapping)
        {
            switch (section)
            {
                case MappingSection.Link:
                    return ExternalProperties.Any(x => x.Name.Equals(Map.LinkField)) && MyUmlProperties.Any(x => x.Name.Equals(Map.ObjectType));

                case MappingSection.Undefined:
                case MappingSection.Diagram:
                default:
                    if (isExportMapping)
                    {
                        return ExternalProperties.Any(x => x.Name.Equals(Map.ObjectType)) && MyUmlProperties.Any(x => x.Name.Equals(Map.ObjectType));
                    }
                    // Example: external property with Name "X" and Value "=IS:Foo", plus a MyUml
                    // ObjectType, passes for import but fails for export.
                    return ExternalProperties.Any(x => x.Name.Equals(Map.ObjectType) || x.Value.StartsWith("=IS:") || x.Value.StartsWith("=HAS:")) && MyUmlProperties.Any(x => x.Name.Equals(Map.ObjectType));
            }
        }

        /// <summary>
        /// Lists MyUml items as name=value pairs and external items through their own ToString, for
        /// example "MyUml = {ObjectType=Class}, External = {...}".
        /// </summary>
        private string FullString => $"MyUml = {{" + string.Join(", ", MyUmlProperties.Select(x => x.Name + "=" + x.Value)) + $"}}, External = {{" + string.Join(", ", ExternalProperties.Select(x => x.ToString())) + "}";

        /// <summary>
        /// Returns the mapping line as string + line numbers
        /// </summary>
        /// <returns>string</returns>
        public string ToDisplayString() => FullString + $" (Line:{LineNumber})";
    }
}

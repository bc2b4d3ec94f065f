namespace AlraNex.Connect.Common.Mapping
{
	using System.Diagnostics;
    using System.Xml.Linq;
    using System.Xml.Serialization;

	[DebuggerDisplay("Name={" + nameof(Name) + "}, Value={" + nameof(Value) + "} ({" + nameof(LineNumber) + "}," + "{" + nameof(LinePosition) + "})")]
	public class MyUmlPropertyItem : XmlLineInfo
    {
        private const string NameKey = "name";
        private const string ValueKey = "value";

		private string _name;
		private string _value;

		/// <summary>
		/// Required by serializer.
		/// </summary>
		public MyUmlPropertyItem() : base(null)
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="MyUmlPropertyItem"/> class.
        /// </summary>
        /// <param name="element">The element.</param>
        public MyUmlPropertyItem(XElement element) : base(element)
        {
            // Missing attributes become empty strings, so Name and Value are not null when read
            // from XML.
            Name = element?.Attribute(NameKey)?.Value ?? "";
            Value = element?.Attribute(ValueKey)?.Value ?? "";
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [XmlAttribute(NameKey)]
        public string Name { get => _name; set => _name = value; }

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>The value.</value>
		[XmlAttribute(ValueKey)]
		public string Value { get => _value; set => _value = value; }
	}
}

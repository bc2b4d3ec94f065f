using System;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace AlraNex.Connect.Common.Mapping
{
    [DebuggerDisplay("MyUmlName={" + nameof(MyUmlName) + "}, ExternalName={" + nameof(ExternalName) + "} ({" + nameof(LineNumber) + "},{" + nameof(LinePosition) + "}), IsTaggedValue={" + nameof(IsTaggedValue) + "}, ValueConverter={" + nameof(ValueConverter) + "}")]
    public class PropertyItem : XmlLineInfo
    {
        private const string ExternalKey = "external";
        private const string MyUmlKey = "myuml";

        public static readonly string TAG_NAME_DELIMITER = "::";
        private const char MyUmlNamespaceDelimiter = ':';
        private string _externalName;
        /// <summary>
        /// Not serialized; it must be set in code after loading.
        /// </summary>
        [XmlIgnore] public Func<string, string> ValueConverter;

        /// <summary>
        /// To specify myuml element use prefix MyUml or MyUmlExt (i.e. MyUml:Name, MyUmlExt:Body, MyUml:Name::Alias)
        /// No prefix default to MyUml namespace
        /// </summary>
        public PropertyItem() : base(null) { }

        public PropertyItem(XElement element) : base(element)
        {
            ExternalName = element?.Attribute(ExternalKey)?.Value ?? "";
            SerializedMyUmlName = element?.Attribute(MyUmlKey)?.Value ?? "";
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [XmlAttribute(ExternalKey)]
        public string ExternalName
        {
            get { return _externalName; }
            set { _externalName = value; }
        }

        /// <summary>
        /// Strips leading ':' only, e.g. ":Name::Alias" gives "Name::Alias".
        /// </summary>
        [XmlIgnore] public string MyUmlName => SerializedMyUmlName?.TrimStart(MyUmlNamespaceDelimiter);

        /// <summary>
        /// A name containing "::" is treated as a tagged value, e.g. "MyUml:Name::Alias".
        /// </summary>
        [XmlIgnore]
        public bool IsTaggedValue => SerializedMyUmlName != null && SerializedMyUmlName.Contains(TAG_NAME_DELIMITER);

        [XmlAttribute(MyUmlKey)]
        public string SerializedMyUmlName { get; set; }

        /// <summary>
        /// Throws on a null name. Tagged values keep their text without leading ':' and get an
        /// empty namespace. A name with exactly two ':'-separated parts, such as "MyUmlExt:Body",
        /// gives "Body" in namespace "MyUmlExt". Any other form keeps the whole string and uses
        /// "MyUml".
        /// </summary>
        public static void ParseMyUmlName(string myUmlName, out bool isTaggedValue, out string name, out string @namespace)
        {
            if (myUmlName.Contains(TAG_NAME_DELIMITER))
            {
                isTaggedValue = true;
                name = myUmlName.TrimStart(MyUmlNamespaceDelimiter);
                @namespace = "";
            }
            else
            {
                isTaggedValue = false;
                var strs = myUmlName.Split(MyUmlNamespaceDelimiter, StringSplitOptions.RemoveEmptyEntries);
                if (strs.Length == 2)
                {
                    name = strs[1];
                    @namespace = strs[0];
                }
                else
                {
                    name = myUmlName;
                    @namespace = "MyUml";
                }
            }
        }
    }
}

/*
 * Records the XML source line and position of a mapping item, with -1 for both when no line info
 * is given, as on serializer-built instances.
 */
using System.Xml;
using System.Xml.Serialization;

namespace AlraNex.Connect.Common.Mapping;

public readonly record struct MissingExportFieldType(string TypeName, string[] MissingFields);

public class XmlLineInfo
    {
        public XmlLineInfo(IXmlLineInfo lineInfo = null)
        {
            LineNumber = lineInfo != null ? lineInfo.LineNumber : -1;
            LinePosition = lineInfo != null ? lineInfo.LinePosition : -1;
        }

        [XmlIgnore]
        public int LineNumber { get; set;  }

        [XmlIgnore]
        public int LinePosition { get; set; }
    }

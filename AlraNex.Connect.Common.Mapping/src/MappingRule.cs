/*
 * Pairs one matching rule with a list of property mappings for a mapping section, built either
 * empty or from an XML element whose matchingRule child and properties/property children are read.
 * The same element names drive the XmlSerializer attributes.
 */
namespace AlraNex.Connect.Common.Mapping
{
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Linq;
  using System.Xml.Linq;
  using System.Xml.Serialization;

  [DebuggerDisplay("MatchingRule={MatchingRule.DebuggerDisplay,nq}, Properties.Count={Properties.Count}")]
  public class MappingRule
  {
    private const string XML_NAME_MATCHINGRULE = "matchingRule";
    private const string XML_NAME_PROPERTIES = "properties";
    private const string XML_NAME_PROPERTY = "property";

    private MappingSection section;

    public MappingRule()
      : this(MappingSection.Undefined)
    { }

    public MappingRule(MappingSection section)
    {
      this.section = section;
      this.MatchingRule = new MatchingRule(section);
      Properties = new List<PropertyItem>();
    }

    public MappingRule(XElement element, MappingSection section)
    {
      this.section = section;
      MatchingRule = new MatchingRule(element.Element(XML_NAME_MATCHINGRULE), section);
      // A missing properties element yields an empty list rather than null.
      Properties = element?.Element(XML_NAME_PROPERTIES)?.Elements(XML_NAME_PROPERTY)?.Select(a => new PropertyItem(a))?.ToList() ?? new List<PropertyItem>();
    }

    [XmlElement(XML_NAME_MATCHINGRULE)]
    public MatchingRule MatchingRule { get; set; }

    [XmlArray(XML_NAME_PROPERTIES)]
    [XmlArrayItem(XML_NAME_PROPERTY)]
    public List<PropertyItem> Properties { get; set; }

    /// <summary>
    /// Left out of XML serialization, so the section comes only from the constructor.
    /// </summary>
    [XmlIgnore]
    public MappingSection Section => this.section;
  }
}

using System.Linq;
using System.Text.Json.Serialization;

namespace AlraNex.Connect.Common.Addin.Contract
{
  [System.Diagnostics.DebuggerDisplay("{UIType} ({UIStereotype})")]
  public class DisplayXmlMapping {
    [JsonPropertyName("uiType")]
    public string UIType { get; set; } = string.Empty;

    [JsonPropertyName("uiStereotype")]
    public string UIStereotype { get; set; } = string.Empty;

    [JsonPropertyName("xmlType")]
    public string XmlType { get; set; } = string.Empty;

    [JsonPropertyName("xmlStereotypes")]
    public string[] XmlStereotypes { get; set; } = [];

    // Use string.Join(), because no split options needed and
    // tags in EA cannot end with a comma anyways
    internal string? GetCsvXmlStereotypes() {
      // An empty array yields null rather than an empty string, so callers can tell "no
      // stereotypes" apart from a value; one entry gives "A", two give "A,B".
      if (XmlStereotypes.Length == 0)
        return null;
      return string.Join(",", XmlStereotypes);
    }
  }
}

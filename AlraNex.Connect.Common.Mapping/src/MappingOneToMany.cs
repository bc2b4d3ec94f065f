/*
 * Stores several values for one property or tag as a single info tag in an intermediate object's
 * MetaInfo, keyed by a fixed prefix plus the name and joined with the character of code 31.
 * Builders write the values through the setters, and read-only objects are read back with
 * GetValues or scanned for prefixed keys.
 */
using MelteBex.UniqueMint.Contracts;
using System.Collections.Generic;
using System.Linq;

namespace AlraNex.Connect.Common.Mapping
{
  public static class MappingOneToMany
  {
    private static char[] MULTI_VALUE_DELIM = new char[] { (char)31 };
    private const string MVAL_INFO_TAG_PREFIX = "MultipleValues_";

    private static IEnumerable<string> TolistOfValues(this string value)
    {
      return value.Split(MULTI_VALUE_DELIM);
    }

    private static string ToInfoTagValue(this IEnumerable<string> values)
    {
      // An empty list is stored as an empty string, which GetValues splits back into one empty
      // value.
      return string.Join(new string(MULTI_VALUE_DELIM), values.ToArray());
    }

    public static IEnumerable<string> GetValues(IReadOnlyIntermediateObject obj, string myUmlName)
    {
      return obj.MetaInfo.GetInfoTag(MVAL_INFO_TAG_PREFIX + myUmlName).TolistOfValues();
    }

    public static void SetValusOfTag(IntermediateObjectBuilder obj, string myUmlName, IEnumerable<string> values)
    {
      // Tag names get the PropertyItem delimiter in front, so reading them with GetValues needs
      // that same prefixed name.
      SetValusOfProperty(obj, PropertyItem.TAG_NAME_DELIMITER + myUmlName, values);
    }

    public static void SetValusOfProperty(IntermediateObjectBuilder obj, string myUmlName, IEnumerable<string> values)
    {
      obj.MetaInfo.AddOrUpdateInfoTag(MVAL_INFO_TAG_PREFIX + myUmlName, values.ToInfoTagValue());

    }

    /// <summary>
    /// Gets IO property names having multivalues
    /// </summary>
    /// <param name="obj">object to be checked</param>
    /// <returns>IO property names having multivalues</returns>
    public static IEnumerable<string> ListPropertiesWithMultipleValues(IReadOnlyIntermediateObject obj)
    {
      return obj.MetaInfo.Keys.Where(i => i.StartsWith(MVAL_INFO_TAG_PREFIX)).Select(x => x.Substring(MVAL_INFO_TAG_PREFIX.Length));
    }
  }
}

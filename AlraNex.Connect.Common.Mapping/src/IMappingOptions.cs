/*
 * Exposes a mapping's read-only string settings, such as tag names, a field reference prefix and a
 * namespace.
 */
namespace AlraNex.Connect.Common.Mapping
{
	public interface IMappingOptions
	{
		string ExternalTypeTag { get; }
		string ExternalIdTag { get; }
		string FieldReferencePrefix { get; }
		string MappingNamespace { get; }
		string CreatedByIdentifier { get; }
		string MappingString { get; }
	}
}

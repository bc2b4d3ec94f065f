/*
 * Gathers tag name strings in one static class, each value spelled the same as its field, so
 * readers and writers of connector tags share one spelling per key.
 */
namespace AlraNex.Connect.Common.Connector.Contract;


public static class EaConnectorTagName
{
	/// <summary>
	/// These are static readonly rather than const, so other assemblies read the value at run time
	/// instead of copying it in when they compile.
	/// </summary>
	public static readonly string trackerId = "trackerId";

	public static readonly string baselineId = "baselineId";

	public static readonly string streamId = "streamId";

	public static readonly string document = "document";

	public static readonly string collection = "collection";

	public static readonly string revision = "revision";

	public static readonly string loadReferenced = "loadReferenced";

	public static readonly string defaultParentRole = "defaultParentRole";

	public static readonly string resolveParentRole = "resolveParentRole";

	public static readonly string componentId = "componentId";

	public static readonly string setId = "setId";

	public static readonly string configuration = "configuration";

	public static readonly string direction = "direction";

	public static readonly string exportDiagrams = "exportDiagrams";

	public static readonly string lastSync = "lastSync";

	public static readonly string projectId = "projectId";

	public static readonly string diagramObjects = "diagramObjects";
}

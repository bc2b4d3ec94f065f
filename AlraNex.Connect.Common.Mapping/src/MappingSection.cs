/*
 * Names a mapping section: Undefined is -1, and the three sections are 0 to 2.
 */
namespace AlraNex.Connect.Common.Mapping
{
	public enum MappingSection
	{
		Undefined = -1,
		Element = 0,
		Link = 1,
		Diagram = 2
	}
}

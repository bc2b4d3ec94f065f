/*
 * Holds sort tag names; SortNamespace joined with Pos forms the tag read for an item's position.
 */
namespace AlraNex.Connect.Common.ApiConnector.Sorting;

// ReSharper disable once InconsistentNaming
public class SortConstants
{
    public const string SortNamespace = "Sort::";
    public const string UmlType = "UmlType";
    public const string Pos = "Pos";
    public const string Name = "Name";
    public const string Ordinal = "Ordinal";
}

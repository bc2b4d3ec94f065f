/*
 * Declares two enums; Component has no explicit value, so it follows Object as 6.
 */
namespace AlraNex.Connect.Common.ApiConnector.Sorting;

public enum TaskItemState
{
    Unchanged = 0,
    Added = 1,
    Updated = 2,
    Deleted = 3
}

public enum ItemEaCategory
{
    Package = 1,
    Diagram = 2,
    Class = 3,
    Interface = 4,
    Object = 5,
    Component,
    None = 1000,
}

using System;

namespace AlraNex.Connect.Common.Settings;

/// <summary>
/// How the model tree is sorted: EA's own order, freely, diagrams above packages, and where items that do not come from EA go.
/// </summary>
public interface ISortOptionConfiguration
{
    bool DiagramAbovePackage { get; set; }

    bool FreeSort { get; set; }

    SortOrderNonEAItems SortOrderOfNonEaItems { get; set; }

    SortModeEa GetSortMode();
}

/// <summary>
/// The sort mode as flags. <see cref="Default"/> is EA's sorting (<see cref="Sort"/>); <see cref="FreeSort"/> replaces it;
/// <see cref="DiagramAbovePackage"/> (also <see cref="SortReversely"/>) puts diagrams ahead of packages.
/// </summary>
[Flags]
public enum SortModeEa
{
    Sort = 1,
    Default = Sort,
    FreeSort = 2,
    DiagramAbovePackage = 4,
    SortReversely = DiagramAbovePackage,
}

/// <summary>
/// Where items that do not come from EA are placed among their siblings; <see cref="Start"/> is <see cref="InsertAtTop"/>.
/// </summary>
public enum SortOrderNonEAItems
{
    InsertAtTop = 0,
    Start = InsertAtTop,
    AppendAtBottom = 1,
}

/*
 * Holds the sort settings and folds the two boolean switches into the SortModeEa flags that
 * GetSortMode returns.
 */
using AlraNex.Connect.Common.Settings;
using NLog;

namespace AlraNex.Connect.Common.ApiConnector.Sorting;

public class SortOptionConfiguration : ISortOptionConfiguration
{
    public bool DiagramAbovePackage { get; set; }
    public bool FreeSort { get; set; }
    public SortOrderNonEAItems SortOrderOfNonEaItems { get; set; }

    /// <summary>
    /// Example: FreeSort and DiagramAbovePackage both true give FreeSort | DiagramAbovePackage, and
    /// both false give Default. SortOrderOfNonEaItems has no effect on the result.
    /// </summary>
    public SortModeEa GetSortMode()
    {
        SortModeEa sortModeEa = SortModeEa.Default;

        if (this.FreeSort)
        {
            sortModeEa = SortModeEa.FreeSort;
        }

        if (this.DiagramAbovePackage)
        {
            sortModeEa |= SortModeEa.DiagramAbovePackage;
        }

        return sortModeEa;
    }

    public override string ToString()
    {
        return $"{nameof(this.DiagramAbovePackage)}={this.DiagramAbovePackage}, {nameof(this.FreeSort)}={this.FreeSort}, {nameof(this.SortOrderOfNonEaItems)}={this.SortOrderOfNonEaItems}";
    }

    protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();
}

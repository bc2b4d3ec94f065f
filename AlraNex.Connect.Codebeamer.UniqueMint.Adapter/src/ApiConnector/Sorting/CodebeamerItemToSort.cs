/*
 * Wraps a write task as a sortable item for codebeamer, using -1 as the id of an item that does
 * not exist there yet. An empty name is replaced by the shared empty-text value. A change of sort
 * position marks only items with a real id as changed.
 */
using AlraNex.Connect.Codebeamer.Components.OpenApi;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector.Sorting;
using MelteBex.UniqueMint.Contracts;
using TrackerItemReference = AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemReference;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Sorting;

public class CodebeamerItemToSort : ItemToSortBase<int>
{
    private const int DEFAULT_CBITEM_ID = -1;

    public CodebeamerItemToSort(IWriteTask itemTask, IReaderData<int> readerData)
        : base(itemTask, readerData, DEFAULT_CBITEM_ID)
    {
        if (string.IsNullOrEmpty(Name))
            Name = CodebeamerTrackerItem.EMPTY_TEXT_VALUE;
    }

    public override void SortPositionChanged()
    {
        if (Id != DEFAULT_CBITEM_ID)
        {
            HasChanged = true;
        }
    }

    /// <summary>
    /// Declared with new, so it hides the base method and runs only when called through a
    /// CodebeamerItemToSort reference.
    /// </summary>
    public new TrackerItemReference ToTrackerItemReference()
    {
        return new TrackerItemReference(id: Id);
    }
}

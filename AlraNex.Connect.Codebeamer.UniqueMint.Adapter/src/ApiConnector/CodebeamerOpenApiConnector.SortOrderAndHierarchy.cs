/*
 * Syncs sort order and hierarchy for prepared writes: the shared service first gets the reader
 * data, then each created task and each mapped update task is registered, existing updated items
 * are saved under their current parent, and finally the service syncs and sets task write states.
 */
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector.Writer;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector;

public partial class CodebeamerOpenApiConnector : CodebeamerApiConnector
{
    #region private methods

    private async Task UpdateSortOrderAndHierarchyAsync(IReaderData<int> readerData,
        PreparedWriteTasks itemPrepareWrite)
    {
        _sortAndHierarchyService.UpdateReaderData(RootId, readerData, itemPrepareWrite, true);

        foreach (var addTask in itemPrepareWrite.CreateTasks)
            await _sortAndHierarchyService.AddItemAsync(addTask);

        foreach (var updateTask in itemPrepareWrite.UpdateTasks)
        {
            // Update tasks without an external id mapping are skipped entirely.
            if (readerData.InternalToExternalIds.TryGetValue(updateTask.IntermediateObjectGuid.Id,
                    out var externalId))
            {
                await _sortAndHierarchyService.AddItemAsync(updateTask);

                // Items missing from _itemsById are registered but not saved.
                if (_itemsById.TryGetValue(externalId, out var i))
                    await SaveExistingItemAsync(i.Parent?.Id, updateTask, readerData).ConfigureAwait(false);
            }
        }

        await _sortAndHierarchyService.SyncSortOrderAndHierarchyAsync();

        _sortAndHierarchyService.UpdateTaskWriteStates();
    }

    #endregion
}

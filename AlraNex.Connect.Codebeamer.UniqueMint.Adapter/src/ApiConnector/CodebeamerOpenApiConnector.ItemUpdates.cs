using System.Collections.Generic;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Api;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models;
using MelteBex.UniqueMint;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.Adapters;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.Authentication;
using System.Threading.Tasks;
using AlraNex.Connect.Codebeamer.Components.OpenApi;
using NLog;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector;

public partial class CodebeamerOpenApiConnector : CodebeamerApiConnector
{
    /// <summary>
    /// Queries parent structure for an item.
    /// </summary>
    /// <param name="existingParentId">Parent the item currently has, if known.</param>
    /// <param name="item">Write task of the item.</param>
    /// <param name="reader">Reader data used to resolve the parent hierarchy.</param>
    /// <returns></returns>
    private async Task AddParentToOwnerCache(int? existingParentId, IWriteTask item, IReaderData<int> reader)
    {
        // Holds the target parent id, or a negative error code from ParentHierarchy; a negative
        // value is logged and no update is made below.
        var parentHierarchyError = -1;
        if (item.CommandType == TaskType.Delete)
        {
            // Deleted items are always re-parented into the configured obsolete folder instead of
            // being resolved through the hierarchy.
            parentHierarchyError = _cbSettings.ObsoleteItemsId;
        }
        else
        {
            var parentHierarchyResult = await GetCbIdAsync(item.IntermediateObjectOwnerGuid.Id, reader)
                .ConfigureAwait(false);
            parentHierarchyError = parentHierarchyResult.Item1;

            // A negative first element of the ParentHierarchy result signals that the owner could
            // not be resolved.
            if (parentHierarchyError < 0)
            {
                _logger.Error(
                    $"Parent of codeBeamer item {item.IntermediateObjectGuid.Id} not found  (Error code: {parentHierarchyError}). ParentId is {item.IntermediateObjectOwnerGuid.Id}");
            }
        }

        var parentId = existingParentId.GetValueOrDefault(RootId);
        // Re-parenting is requested only when the target differs from the item's current parent; a
        // missing current parent counts as RootId, so an item at root targeted to RootId is left
        // alone.
        if (parentHierarchyError >= 0 && parentId != parentHierarchyError)
        {
            _sortAndHierarchyService.UpdateItem(item, parentId, parentHierarchyError, default);
        }
    }
    /// <summary>
    /// Adds hyperlink to a codeBeamer item.
    /// </summary>
    /// <param name="id">Id of item that is to be linked.</param>
    /// <param name="url">EA Link to add</param>
    /// <returns>true if the link was added</returns>
    private async Task<bool> AddEALinkToItem(int id, string url)
    {
        var generatedLink = EALinkGenerator.BuildEALink(url);

        // An empty result means no link can be built, so nothing is sent and the caller sees
        // false.
        if (generatedLink == "")
        {
            return false;
        }

        var config = await _authenticationProvider.GetOpenApiConfigurationAsync();
        //Do not pass the same configuration object to interdependent connectors simultaneously for thread-safety.
        var association_api = new AssociationApi(config);

        //link tracker item with 'id' to the generated EA link
        var trackerItemReference = new TrackerItemReference(id, null, "TrackerItemReference", 0);
        // Association type 9 is sent as the fixed type for the hyperlink association.
        var associationType = new AssociationTypeReference(9, null, "AssociationTypeReference");
        var newHyperlinkParty = new Association(0, false, default, null, null, null, trackerItemReference, 0,
            null, false, false, false, null, associationType, generatedLink);
        //Add EA link to tracker item
        _logger.Info($"Add hyperlink '{generatedLink}' to @'{id}'");

        // The call runs through ApiCall.ExecuteAsync; true is returned only after it completes
        // without throwing.
        await ApiCall.ExecuteAsync(async () =>
            await association_api.CreateAssociationAsync(newHyperlinkParty).ConfigureAwait(false)).ConfigureAwait(false);
        return true;
    }

    /// <summary>
    /// Concrete implementation: update a tracker item to account for status "deleted"
    ///
    /// Description: Change the status of every item having the status “deleted”:
    ///
    ///     Change its name to [OBSOLETE] + <name>
    ///     Set its schema attribute “Model state” to “Obsolete” - if the type has that field
    ///     Move each item permanently into a work item “Obsolete Items” of the respective
    ///     tracker
    /// </summary>
    /// <param name="trackerItemId">Id of the tracker item.</param>
    /// <param name="itemKey">Identifier of the item used in messages.</param>
    /// <param name="item">Write task of the item, may be null.</param>
    /// <param name="reader">Reader data used to resolve the parent hierarchy.</param>
    private async Task SetTrackerItemObsoleteAsync(int trackerItemId, string itemKey, IWriteTask item,
        IReaderData<int> reader)
    {
        // Obsolete handling runs only when an obsolete folder is configured; with -1 the item is
        // left untouched.
        if (_cbSettings.ObsoleteItemsId > -1)
        {
            var trackerItem = await LoadTrackerItemAsync(trackerItemId).ConfigureAwait(false);

            if (trackerItem != null)
            {
                // The final decision rests on the current name and type of the item as loaded from
                // codeBeamer.
                var obsolete = await ShouldBeMarkedObsoleteAsync(
                    trackerItemId, itemKey, trackerItem.Name, trackerItem.TypeName);

                if (obsolete)
                {
                    if (item != null)
                    {
                        // Without a write task there is nothing to update in the sort and
                        // hierarchy cache, so only the remote item is changed.
                        await AddParentToOwnerCache(trackerItem.Parent?.Id, item, reader).ConfigureAwait(false);
                    }

                    //change status to obsolete
                    var changedTrackerItemStatus =
                        await CreateUpdateItemField(trackerItemId, WORKITEM_STATUS_OBSOLETE).ConfigureAwait(false);

                    if (changedTrackerItemStatus)
                    {
                        _logger.Debug($"Changed status of item {itemKey} to 'Obsolete'.");
                    }

                    //check if name already has '[OBSOLETE]' prefix, if not, set it
                    if (trackerItem.Name.StartsWith("[OBSOLETE]"))
                    {
                        _logger.Debug($"Item {itemKey} already has prefix '{"[OBSOLETE]"}'.");
                    }
                    else
                    {
                        var changedName = await SetTrackerItemName(trackerItemId, trackerItem.Name)
                            .ConfigureAwait(false);
                        if (changedName)
                        {
                            _logger.Debug(
                                $"Changed name of item {itemKey} to '{"[OBSOLETE]" + trackerItem.Name}'.");
                        }
                    }

                    // The folder id is re-read from configuration here; the outer check already
                    // requires it to be above -1.
                    var obsoleteItemsId = _cbSettings.ObsoleteItemsId;
                    if (obsoleteItemsId == -1)
                    {
                        _logger.Error($"Parent of codeBeamer item {itemKey} not found.");
                    }

                    // This check only selects the log message; the move below is requested in both
                    // cases.
                    if (trackerItem.Parent?.Id == obsoleteItemsId)
                    {
                        _logger.Debug($"TrackerItem {itemKey} already located in Obsolete Items folder.");
                    }
                    else
                    {
                        _logger.Debug($"TrackerItem {itemKey} moved to Obsolete Items folder.");
                    }

                    // The move runs even when the item already sits in the obsolete folder.
                    await MoveTrackerItemToObsoleteItemsAsync(trackerItemId, itemKey);
                }
            }
            else
            {
                _logger.Warn($"Item {itemKey} not found in codebeamer.");
            }
        }
    }

    /// <summary>
    /// Processes the given tracker items in parallel.
    /// </summary>
    /// <param name="trackerItems">Tracker items to process.</param>
    private async Task UpdateTrackerItemsAsync(IEnumerable<CodebeamerTrackerItem> trackerItems)
    {
        // Parallel.ForEachAsync runs at most 8 items at a time, so UpdateTrackerItemAsync and
        // whatever shared state it touches must tolerate concurrent calls.
        var parallelOptions = new ParallelOptions { MaxDegreeOfParallelism = 8 };
        await Parallel.ForEachAsync(trackerItems, parallelOptions, UpdateTrackerItemAsync).ConfigureAwait(false);
    }
}

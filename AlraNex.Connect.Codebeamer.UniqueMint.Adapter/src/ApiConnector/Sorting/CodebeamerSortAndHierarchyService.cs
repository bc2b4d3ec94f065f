/*
 * Writes the outcome of a sort-and-hierarchy pass back to Codebeamer, one parent at a time.
 * SetSortOrderAndParentsByItemIdAsync takes the locally sorted children of a parent and, when
 * updateTarget is set, first moves the children whose parent changed. It then compares each
 * child's new index with its index in the current child list (fetched from the server for the
 * external root, read from the cached tracker item otherwise) and marks moved or unknown children.
 * Items without an "ea_guid" field are merged in per setting, the whole list goes to the server in
 * one reorder call, and the method recurses depth-first into each sorted child. With updateTarget
 * false, nothing is sent to the server and the pass only marks changes.
 */
using AlraNex.Connect.Codebeamer.Components.OpenApi;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Model;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RestClient;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.Credentials;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector.Sorting;
using AlraNex.Connect.Common.Authentication.Contracts;
using MelteBex.UniqueMint.Contracts;
using MelteBex.Components.Codebeamer.OpenApi.Api.Extension;
using MelteBex.Components.Codebeamer.OpenApi.Model.Extension;
using System.Diagnostics;
using AlraNex.Connect.Common.Authentication.Api;
using AlraNex.Connect.Common.Settings;
using AlraNex.Connect.Common.Connector.Contract;
using NLog;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Sorting
{
    public class CodebeamerSortAndHierarchyService : SortAndHierarchyServiceBase<int, CodebeamerItemToSort>
    {
        private const int AddChildrenBatchSize = 500;
        private const int UpdateChildrenBatchSize = 1;
        private const int DeleteChildrenBatchSize = 10;
        /// <summary>
        /// Type tag put on every Itemref sent in a reorder request.
        /// </summary>
        private const string ObjectTypeTrackerItemReference = "TrackerItemReference";

        /// <summary>
        /// Source of cached items, settings and the non-EA sort option.
        /// </summary>
        private CodebeamerApiConnector _codebeamerApiConnector;
        /// <summary>
        /// Supplies a fresh OpenAPI configuration for each server call.
        /// </summary>
        private IAuthenticationProvider _codebeamerAuthenticationProvider;
        private CodebeamerApiSetting _codebeamerSettings;

        /// <summary>
        /// Sort options are read from the connector settings and handed to the base class together
        /// with the ordinal tag name.
        /// </summary>
        public CodebeamerSortAndHierarchyService(CodebeamerOpenApiConnector codebeamerOpenApiConnector, IAuthenticationProvider authenticationProvider, string ordinalTagName, IExtendedProgressBarScope progressBarScope = null) : base(codebeamerOpenApiConnector.Settings.SortOptions, ordinalTagName, progressBarScope)
        {
            _codebeamerApiConnector = codebeamerOpenApiConnector;
            _codebeamerAuthenticationProvider = authenticationProvider;
            _codebeamerSettings = codebeamerOpenApiConnector.CodebeamerSettings;
        }

        protected override CodebeamerItemToSort CreateItemToSort(IWriteTask task, IReaderData<int> readerDate)
        {
            return new CodebeamerItemToSort(task, _readerData);
        }

        /// <summary>
        /// Called after sort and hierarchy was done... we update the sortorder and parent/child relations here
        /// </summary>
        protected override async Task SetSortOrderAndParentsByItemIdAsync(int parentId, bool updateTarget, CancellationToken cancellationToken, ConnectorProgressScope progress = null)
        {
            // A parent id of -1 means there is no parent, so there is nothing to order or descend
            // into.
            if (parentId == -1)
            {
                return;
            }

            try
            {
                _logger.Info($"SetSortOrderAndParentsByItemIdAsync({parentId}, {updateTarget})");

                // Order comes from the base class sort over the internal items of this parent, and
                // this list index is the new position.
                var sortedChildren = GetSortedEAItemsByParentId(parentId);

                // Parent moves are sent before the reorder call below, so a moved child is already
                // under this parent when its position is set.
                if (updateTarget)
                {
                    foreach (var sortedChild in sortedChildren.Where(x => x.ParentIdChanged))
                    {
                        await SetParentAsync(sortedChild).ConfigureAwait(false);
                    }
                }

                var allChildren = new List<int>();

                if (parentId == _externalRootId)
                {
                    // Adds one step to the total count while keeping the current index.
                    progress?.SetProgress(progress.ProgressIndex, progress.TotalCount + 1);

                    var rootItemChildren = await GetChildrenFromServerAsync(parentId).ConfigureAwait(false);
                    allChildren.AddRange(rootItemChildren.Select(x => x.Id));
                }
                else if (_codebeamerApiConnector.TryGetItemById(parentId, out IItem<int> parentItem) && parentItem is CodebeamerTrackerItem parentTrackerItem)
                {
                    // Uses the cached child ids, which covers every child and not only those known
                    // to the sort.
                    allChildren.AddRange(parentTrackerItem.ChildIdList); //add all children, not e.g. 1st level or wiki project
                }

                var updateChildrenRequest = new UpdateChildrenRequest();

                foreach (var sortedChild in sortedChildren)
                {
                    var indexNew = sortedChildren.IndexOf(sortedChild);
                    // An id absent from the current list yields 0, which sends the child to the
                    // else branch as new.
                    var itemResult = allChildren.FirstOrDefault(x => x == sortedChild.Id);
                    if (itemResult != 0) //might be a new object, not yet in CB
                    {
                        var indexOld = allChildren.IndexOf(itemResult);
                        // Example: sorted [A, B] and current [B, A] give A a new index of 0 and an
                        // old index of 1, so A is marked. Old indexes count every current child,
                        // so a foreign item ahead of a sorted one also shifts its index and marks
                        // it.
                        if (indexOld != indexNew)
                        {
                            sortedChild.SortPositionChanged();
                        }

                        updateChildrenRequest.Children.Add(new Itemref
                        {
                            id = sortedChild.Id,
                            name = sortedChild.Name,
                            type = ObjectTypeTrackerItemReference
                        });
                    }
                    else
                    {
                        // A child missing on the server has no old position, so it is always
                        // marked as moved.
                        sortedChild.SortPositionChanged();
                        var itemRef = new Itemref
                        {
                            id = sortedChild.Id,
                            name = sortedChild.Name,
                            type = ObjectTypeTrackerItemReference
                        };

                        updateChildrenRequest.Children.Add(itemRef);
                    }
                }

                if (updateTarget)
                {
                    //add all CB items that do not belong to EA (we do not want to change their order)
                    var topInsertIndex = 0;
                    // Foreign items are the cached items under this parent that carry no "ea_guid"
                    // field value; their relative order follows the enumeration of AllItems.
                    foreach (var item in _codebeamerApiConnector.AllItems.Where(x => (x.Parent?.Id == parentId) && !x.FieldValues.Any(x => x.Name == "ea_guid")))
                    {
                        var itemRef = new Itemref
                        {
                            id = item.Id,
                            name = item.Name,
                            type = ObjectTypeTrackerItemReference
                        };

                        switch (_codebeamerApiConnector.Settings.SortOrderOfNonEaItems)
                        {
                            case SortOrderNonEAItems.InsertAtTop:
                                // Each item goes in after the previously inserted ones, so foreign
                                // items end up above every sorted item, in enumeration order.
                                updateChildrenRequest.Children.Insert(topInsertIndex++, itemRef);
                                break;
                            case SortOrderNonEAItems.AppendAtBottom:
                                updateChildrenRequest.Children.Add(itemRef);
                                break;
                            default:
                                // Any setting value other than the two handled ones throws, which
                                // the outer catch logs, skipping the reorder and the descent for
                                // this parent.
                                throw new NotImplementedException($"SortOrderNonEAItems '{_codebeamerApiConnector.Settings.SortOrderOfNonEaItems}' is not handled.");
                        }
                    }
                }

                // An empty request is not sent, so a parent with no sorted or foreign children
                // makes no server call.
                if (updateTarget && updateChildrenRequest.Children.Count > 0)
                {
                    await ReorderChildrenOnServerAsync(parentId, updateChildrenRequest).ConfigureAwait(false);
                }

                foreach (var sortedChild in sortedChildren)
                {
                    // Recursion descends into every sorted child, whether or not it moved; a child
                    // with no children of its own simply yields an empty sorted list.
                    await SetSortOrderAndParentsByItemIdAsync(sortedChild.Id, updateTarget, cancellationToken, progress).ConfigureAwait(false);
                }

                // One progress step per parent that completes without an exception.
                _connectorProgress.StepDone();
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed: this parent's remaining steps and its
                // subtree are skipped, while the caller goes on with the next sibling.
                _logger.Error(e, $"UpdateSortOrderByParentId: parendIt={parentId}");
            }
        }

        public override List<CodebeamerItemToSort> GetSortedEAItemsByParentId(int parentId)
        {
            // Selects the internal items whose ParentId equals the given id and returns them in
            // the base class sort order.
            var parentItems = _allInternalItems.Values.Where(x => x.ParentId.Equals(parentId));
            return base.SortItems(parentItems);
        }

        private async Task SetParentAsync(CodebeamerItemToSort codebeamerItemToSort)
        {
            //https://codebeamer.com/cb/wiki/4169758#cb-cod-api-hierarchy-setparent
            var codebeamerConfiguration = await _codebeamerAuthenticationProvider.GetOpenApiConfigurationAsync().ConfigureAwait(false);
            // A new API client is built per call from the configuration just obtained.
            var restApi = new TrackerItemExApi(codebeamerConfiguration);

            // Only the Id is set on the revision sent with the add-child call.
            var itemRevision = new TrackerItemRevision() //only allowed to use Id
            {
                Id = codebeamerItemToSort.Id,
            };

            // Under the external root the child is added to the tracker; under any other parent it
            // is added to that tracker item.
            if (codebeamerItemToSort.ParentId == _externalRootId)
            {
                await ApiCall.Execute(() =>
                    restApi.AddChildToTrackerAsync(
                        codebeamerItemToSort.ParentId,
                        itemRevision
                    )
                ).ConfigureAwait(false);
            }
            else
            {
                await ApiCall.Execute(() =>
                    restApi.AddChildToTrackerItemAsync(
                        codebeamerItemToSort.ParentId,
                        itemRevision
                    )
                ).ConfigureAwait(false);
            }
        }

        //https://codebeamer.com/cb/wiki/3160706#cb-cod-api-self-hierarchy-reorderchildrenoftracked
        private async Task<IChildrenResult> ReorderChildrenOnServerAsync(int parentId, UpdateChildrenRequest updateChildrenRequest)
        {
            _logger.Info($"ReorderChildrenOnServerAsync({parentId}, {parentId == _externalRootId}) - entering...");
            var stopwatch = Stopwatch.StartNew();

            var codebeamerConfiguration = await _codebeamerAuthenticationProvider.GetOpenApiConfigurationAsync().ConfigureAwait(false);
            // Reordering a large child list can take long, so this client gets a ten-minute
            // timeout.
            var restApi = new TrackerItemExApi(codebeamerConfiguration, TimeSpan.FromMinutes(10));

            IChildrenResult result = null;

            try
            {
                // The external root is reordered as tracker children, any other parent by
                // replacing the children of that tracker item.
                if (parentId == _externalRootId)
                {
                    result = await ApiCall.Execute(() =>
                        restApi.ReorderChildrenOfTrackerAsync(
                            _externalRootId,
                            updateChildrenRequest
                        )
                    ).ConfigureAwait(false);
                }
                else
                {
                    result = await ApiCall.Execute(() =>
                        restApi.ReplaceChildrenOfTrackerItemAsync(
                            parentId,
                            updateChildrenRequest
                        )
                    ).ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                // A failed reorder is only logged with the child ids, and an empty result is
                // returned, so the caller goes on with recursion.
                _logger.Warn(e, $"ReorderChildrenOnServerAsync({parentId}, {string.Join(",", updateChildrenRequest.Children.Select(x => x.id))}) - error reordering children");
                result = new ChildTrackerItemResult();
            }
            finally
            {
                // Logs elapsed time whether the call succeeded or failed.
                _logger.Info($"ReorderChildrenOnServerAsync({parentId}, {parentId == _externalRootId}) - exit ({stopwatch.Elapsed.TotalSeconds:0.00}s)");
            }

            return result;
        }

        private async Task<IList<ItemChildren>> GetChildrenFromServerAsync(int parentId)
        {
            // A new REST client is built per call from the authentication provider.
            var restClient = new CodebeamerRestApiClient(_codebeamerAuthenticationProvider, 100000, 50);

            // Same root test as elsewhere: tracker children for the external root, tracker item
            // children for any other id.
            if (parentId == _externalRootId)
            {
                return await ApiCall.Execute(() =>
                    restClient.GetTrackerChildrenAsync(
                        _externalRootId,
                        false,
                        CancellationToken.None
                    )
                ).ConfigureAwait(false);
            }
            else
            {
                return await ApiCall.Execute(() =>
                    restClient.GetTrackerItemChildrenAsync(
                        parentId,
                        false,
                        CancellationToken.None
                    )
                ).ConfigureAwait(false);
            }
        }

        protected override async Task MoveDeletedToObsoleteItemsAsync(bool updateTarget, CancellationToken cancellationToken, ConnectorProgressScope progress = null)
        {
            // Without the obsolete-items option this step does nothing.
            if (_codebeamerSettings.IsObsoleteItemsEnabled)
            {
                _logger.Info($"MoveDeletedToObsoleteItemsAsync({updateTarget}) - move deleted items below item with id {_codebeamerSettings.ObsoleteItemsId}");
                // The obsolete container is treated like any other parent, so items whose parent
                // is it get moved there and ordered by the same routine, and its subtree is then
                // walked.
                await SetSortOrderAndParentsByItemIdAsync(_codebeamerSettings.ObsoleteItemsId, updateTarget, cancellationToken, progress).ConfigureAwait(false);
            }
        }
    }
}

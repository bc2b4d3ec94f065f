/*
 * Applies prepared write tasks to a Codebeamer tracker in a fixed order: creates, then updates,
 * then diagram image refreshes, and finally deletes, which run only when an obsolete-items id is
 * configured. Before any write it clears per-run lookup caches, checks that the tracker's field
 * description has two mandatory fields, hands the reader data to the sort-and-hierarchy service
 * and loads the tracker permissions. Every create and update task is registered with that service
 * after it runs. A separate helper sets one item's Status field to a given label. A rate-limit
 * response (HTTP 429) becomes a connector exception.
 */
#region Imports

using AlraNex.Connect.Codebeamer.Components.OpenApi;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Api;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RestClient;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector.Writer;
using AlraNex.Connect.Common.Authentication.Api;
using MelteBex.UniqueMint.Adapters;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.Adapters;
using MelteBex.UniqueMint.Extensions;
using MelteBex.UniqueMint.Metamodel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

#endregion Imports

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector
{
    public partial class CodebeamerOpenApiConnector : CodebeamerApiConnector
    {
        /// <summary>
        /// Precondition: the tracker's field description must contain my_uml_type and ea_guid,
        /// otherwise InvalidDataException is thrown before any network call is made.
        /// </summary>
        public override async Task SyncWriteTasksAsync(PreparedWriteTasks preparedWoTasks, IReaderData<int> readerData, CancellationToken cancellationToken = default)
        {
            _logger.Info("SyncWriteTasksAsync() - entering...");

            try
            {
                // Clear returns the emptied collection, which is assigned back, so lookups cached
                // by a previous sync run are not reused in this one.
                _cbIdExistsCache = _cbIdExistsCache.Clear();
                _cbIdLookupValues = _cbIdLookupValues.Clear();

                // Reset cached hints about the existence of item fields.
                _hasObsoletedByFields = false;

                // validate mandatory fields
                if (_fieldsWithTypes.GetField("my_uml_type") == null)
                {
                    throw new InvalidDataException($"Field description of tracker {RootId} does not contain field 'my_uml_type'.");
                }

                if (_fieldsWithTypes.GetField("ea_guid") == null)
                {
                    throw new InvalidDataException($"Field description of tracker {RootId} does not contain field 'ea_guid'.");
                }

                // cache reader data
                _sortAndHierarchyService.UpdateReaderData(RootId, readerData, preparedWoTasks, true);

                // Cancellation is checked explicitly only here; after this point the token is only
                // passed on to the individual task and service calls.
                cancellationToken.ThrowIfCancellationRequested();

                var openApiConfiguration = await _authenticationProvider.GetOpenApiConfigurationAsync();
                var username = openApiConfiguration.Username;

                // Permissions are fetched again on every sync and kept in a field so that the
                // later steps of this run can read them.
                _trackerPermissions = await new CodebeamerRestApiClient(_authenticationProvider).GetTrackerPermissionsAsync(RootId);

                _logger.Trace($"SyncWriteTasksAsync() - create tasks: {preparedWoTasks.CreateTasks.Count}");
                _logger.Info($"SyncWriteTasksAsync() - UseParallelOnSyncItems: {_cbSettings.UseParallelOnSyncItems}");

                // create items
                var operation = _connectorProgress.CreateScope("create items", preparedWoTasks.CreateTasks.Count);

                // In parallel mode, create tasks are grouped by depth and the depths are processed
                // in ascending order. Every task of one depth finishes before the next depth
                // starts, and within a depth at most MaxConcurrentTasks run at once. For example,
                // with depth 0 holding 3 tasks, depth 1 holding 5 and a limit of 2, the three
                // depth-0 tasks run two at a time, and only then does depth 1 begin.
                if (_cbSettings.UseParallelOnSyncItems)
                {
                    var parallelOptions = new ParallelOptions
                    {
                        MaxDegreeOfParallelism = _cbSettings.MaxConcurrentTasks
                    };

                    var orderedDepths = GroupsByDepth(preparedWoTasks.CreateTasks);

                    // Order() sorts the depth keys ascending, so lower depths are created before
                    // higher ones.
                    foreach (int depth in orderedDepths.Keys.Order())
                    {
                        _logger.Info($"SyncWriteTasksAsync() - handle {orderedDepths[depth].Count} create tasks of depth {depth}");
                        await Parallel.ForEachAsync(orderedDepths[depth], parallelOptions, async (writeTask, ct) =>
                        {
                            _logger.Info("execute {0}: {1}; ID={2}", writeTask.CommandType, writeTask.MetaInfo, writeTask.IntermediateObjectGuid.Id);
                            var cbId = await ExecuteCreateTaskAsync(writeTask, readerData, cancellationToken).ConfigureAwait(false);
                            await _sortAndHierarchyService.AddItemAsync(writeTask, cancellationToken);
                        });
                    }
                }
                else
                {
                    // Sequential path: tasks run one at a time in list order. The finally block
                    // disposes the enumerator even when a task throws.
                    var tasks = preparedWoTasks.CreateTasks.GetEnumerator();

                    try
                    {
                        while (tasks.MoveNext())
                        {
                            var wt = tasks.Current;

                            _logger.Info("execute {0}: {1}; ID={2}", wt.CommandType, wt.MetaInfo, wt.IntermediateObjectGuid.Id);
                            var cbId = await ExecuteCreateTaskAsync(wt, readerData, cancellationToken).ConfigureAwait(false);
                            await _sortAndHierarchyService.AddItemAsync(wt, cancellationToken);
                            operation.IncreaseProgress();
                        }
                    }
                    finally
                    {
                        tasks.Dispose();
                    }
                }

                _logger.Trace($"SyncWriteTasksAsync() - update tasks: {preparedWoTasks.UpdateTasks.Count}");

                // update items
                operation.SetProgress(0, preparedWoTasks.UpdateTasks.Count);

                // Can't update in parallel, since some custom fields (i.e. description) are not thread-safe and return the same instances of Value classes.
                var updateTasks = preparedWoTasks.UpdateTasks.OfType<IPropertyWriteTask>().GetEnumerator();

                try
                {
                    while (updateTasks.MoveNext())
                    {
                        var wt = updateTasks.Current;
                        _logger.Info("execute {0}: {1}; ID={2}", wt.CommandType, wt.MetaInfo, wt.IntermediateObjectGuid.Id);
                        // A negative id is treated as an error code. The update is skipped and
                        // logged, but the task is still registered with the sort-and-hierarchy
                        // service and progress still advances.
                        var (cbId, _) = await GetCbIdAsync(wt.IntermediateObjectGuid.Id, readerData).ConfigureAwait(false);

                        if (cbId >= 0)
                            await ExecuteUpdateTaskAsync(cbId, wt, readerData, cancellationToken).ConfigureAwait(false);
                        else
                            _logger.Error($"Id of the codeBeamer item to update {wt.IntermediateObjectGuid.Id} not found (Error code: {cbId}).");

                        await _sortAndHierarchyService.AddItemAsync(wt, cancellationToken);
                        operation.IncreaseProgress();
                    }
                }
                finally
                {
                    updateTasks.Dispose();
                }

                // update diagrams
                var diagramTasksCount = preparedWoTasks.CreateTasks.Union(preparedWoTasks.UpdateTasks).Where(x => x.MetaInfo.GetUmlType().IsOrInheritsFrom(UmlDataType.UmlDiagramReference)).Count();

                // With no diagram tasks the whole phase is skipped, and the progress scope is not
                // reset.
                if (diagramTasksCount > 0)
                {
                    operation.SetProgress(0, diagramTasksCount);
                    // The filter is the same one used for the count, so the number of tasks
                    // enumerated matches the progress total set just above.
                    var diagramTasks = preparedWoTasks.CreateTasks.Union(preparedWoTasks.UpdateTasks).Where(x => x.MetaInfo.GetUmlType().IsOrInheritsFrom(UmlDataType.UmlDiagramReference)).GetEnumerator();

                    try
                    {
                        while (diagramTasks.MoveNext())
                        {
                            var wt = diagramTasks.Current;
                            _logger.Info("execute DiagramImageUpdate: {1}; ID={2}", wt.CommandType, wt.MetaInfo, wt.IntermediateObjectGuid.Id);
                            await ExecuteDiagramImageUpdateAsync(wt, readerData).ConfigureAwait(false);
                            operation.IncreaseProgress();
                        }
                    }
                    finally
                    {
                        diagramTasks.Dispose();
                    }
                }

                // delete items
                if (_cbSettings.ObsoleteItemsId > -1)
                {
                    // Deletes run only when ObsoleteItemsId is zero or greater; a value of -1 or
                    // below disables this phase.
                    operation.SetProgress(0, preparedWoTasks.DeleteTasks.Count);

                    _logger.Trace($"delete tasks: {preparedWoTasks.DeleteTasks.Count}");
                    var tasks = preparedWoTasks.DeleteTasks.GetEnumerator();

                    try
                    {
                        while (tasks.MoveNext())
                        {
                            var wt = tasks.Current;

                            _logger.Info("execute {0}: {1}; ID={2}", wt.CommandType, wt.MetaInfo, wt.IntermediateObjectGuid.Id);
                            await ExecuteDeleteTaskAsync(wt, readerData, cancellationToken).ConfigureAwait(false);

                            operation.IncreaseProgress();
                        }
                    }
                    finally
                    {
                        tasks.Dispose();
                    }
                }
                else
                {
                    _logger.Trace("delete tasks disabled - ObsoleteItems not present");
                }

                // Closes the progress scope once all phases have completed.
                operation.Dispose();
            }
            catch (Components.OpenApi.Client.ApiException e) when (e.ErrorCode == 429)
            {
                // Only ApiException with error code 429 is translated here; every other exception
                // propagates unchanged.
                throw new ApiConnectorException("The connector has exceeded Codebeamer's request rate limit (Error code 429).\n" + 
                                                "Disable throttling or change your configuration to adhere to the rate limits configured on the server.",
                                                new Uri("https://help.example/codebeamer/API-Throttling.html#disable-or-configure-the-api-throttling"));
            }
            finally
            {
                // Runs on both success and failure, so the exit message is always logged.
                _logger.Info("SyncWriteTasksAsync() - exit.");
            }
        }

        /// <summary>
        /// Sets the Status field of item itemId to obsoleteLabel. Returns false with a warning when
        /// the tracker has no Status field, and true once the update call has completed.
        /// </summary>
        private async Task<bool> CreateUpdateItemField(int itemId, string obsoleteLabel)
        {
            var config = await _authenticationProvider.GetOpenApiConfigurationAsync();
            TrackerItemApi trackerItemApi = new TrackerItemApi(config);

            TrackerItemApi client = new TrackerItemApi(config);

            // Create a UpdateTrackerItemField object with the necessary field updates
            var writeInfo = ApiCall.Execute(() =>
            {
                // The field helper resolves obsoleteLabel into a status field value; FieldNotFound
                // signals that the tracker defines no Status field.
                var fieldDefinition = _trackerItemFieldsForWrite.SetStatus(obsoleteLabel);

                if (fieldDefinition.FieldNotFound == true)
                {
                    return new WriteInformation { FieldNotFound = true };
                }

                var value = fieldDefinition.Value;

                return new WriteInformation { Value = value };
            });

            if (writeInfo.FieldNotFound)
            {
                _logger.Warn("Cannot set obsolete-Flag: Field 'Status' not found in tracker.");
                return false;
            }

            // The request carries exactly one field value, the resolved status, so no other field
            // of the item is included in this update.
            var updateTrackerItemField = new UpdateTrackerItemField
            {
                FieldValues = new List<AbstractFieldValue>()
                {
                    writeInfo.Value as AbstractFieldValue
                }
            };

            // Now you can use the client to update the tracker item field
            await ApiCall.ExecuteAsync(() => trackerItemApi.UpdateCustomFieldTrackerItemAsync(itemId, updateTrackerItemField)).ConfigureAwait(false);

            // True is returned only after the update call has finished; any API error thrown by
            // that call propagates instead.
            return true;
        }
    }
}

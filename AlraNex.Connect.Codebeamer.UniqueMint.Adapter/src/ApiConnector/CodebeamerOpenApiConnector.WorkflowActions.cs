/*
 * Writes changes to existing Codebeamer tracker items through the OpenAPI client: it replaces an
 * item's description, switches its Status between "Obsolete" and "New" as a start flag, and runs
 * the "Stop" workflow action. Field values are built by _trackerItemFieldsForWrite and sent as
 * UpdateTrackerItemField bodies through ApiCall.ExecuteAsync. SetStarted and ClearStarted both
 * write through SetFlagAsync, which returns false without calling the API when the Status field or
 * the requested value cannot be resolved. Errors in the description update and inside the Stop
 * call are logged instead of rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using AlraNex.Connect.Codebeamer.Components.OpenApi;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Api;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RestClient;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector.Models;
using AlraNex.Connect.Common.Authentication.Api;
using MelteBex.UniqueMint.Adapters;
using MelteBex.UniqueMint.Contracts;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector
{
    //// ncrunch: no coverage start
    public partial class CodebeamerOpenApiConnector : CodebeamerApiConnector
    {
        public async Task UpdateDescriptionAsync(int cbId, string newValue, string itemId, string itemUri, string itemDescription)
        {
            try
            {
                CodebeamerRestApiClient client = new CodebeamerRestApiClient(_authenticationProvider, 100000, 50);
                // If the write information or its Value is null, no request is sent and nothing is
                // logged, so the method finishes silently.
                WriteInformation descrField = _trackerItemFieldsForWrite.GetWriteInformation(null, FieldNameToId("Description"), newValue, false);
                if (descrField != null && descrField.Value != null)
                {
                    UpdateTrackerItemField body = new UpdateTrackerItemField
                    {
                        FieldValues = new List<AbstractFieldValue>
                                      {
                                          descrField.Value as AbstractFieldValue
                                      }
                    };
                    // The lambda returns (true, null) so it fits ApiCall.ExecuteAsync's
                    // tuple-returning form; the returned tuple is discarded here.
                    await ApiCall
                          .ExecuteAsync(async () =>
                          {
                              TrackerItemApi api = new TrackerItemApi(client);
                              await api.UpdateTrackerItemFieldAsync(cbId, body).ConfigureAwait(false);
                              return (true, (string)null);
                          });
                    _logger.Debug("Description of Item '{0}' updated. Value: {1}", cbId, newValue);
                }
            }
            catch (Exception ex)
            {
                // A 423 Locked response is treated as a read-only diagram item: a ReadOnly sync
                // result is recorded for it before the error is logged. Any other exception is
                // only logged.
                if (IsHttpStatusCode(ex, HttpStatusCode.Locked))
                {
                    this.AddSyncResult(new SyncItemResult<int>(cbId, itemId, itemUri, $"{itemDescription} (Diagram)", $"Diagram item '{itemUri}' ({cbId}) cannot by updated.", SyncOperation.UpdateIntermediate, SyncResult.ReadOnly));
                }

                _logger.Error(
                              ex,
                              "Failed to update Description of Item '{0}'",
                              cbId);
            }
        }

        /// <summary>
        /// Writes the given value into the item's Status field. It returns true once the update
        /// call completes and false when the field or value lookup fails. Exceptions from the API
        /// call reach the caller.
        /// </summary>
        internal async Task<bool> SetFlagAsync(int cbId, string value)
        {
            WriteInformation obsoleteField = _trackerItemFieldsForWrite.GetStatusWriteInformation(value);
            bool flag;
            if (obsoleteField.FieldNotFound)
            {
                _logger.Warn($"Item {cbId}. Cannot set Flag: Field 'Status' not found in tracker.");
                flag = false;
            }
            else if (obsoleteField.ValueNotFoundInLookup)
            {
                _logger.Warn($"Item {cbId}. Cannot set Flag: Value '{value}' not found in tracker.");
                flag = false;
            }
            else
            {
                // This path builds the API from the OpenAPI configuration rather than a
                // CodebeamerRestApiClient. The default token means the call cannot be cancelled.
                IOpenApiConfiguration configuration = await _authenticationProvider.GetOpenApiConfigurationAsync(default(CancellationToken));
                TrackerItemApi api = new TrackerItemApi(configuration);
                UpdateTrackerItemField card = new UpdateTrackerItemField
                {
                    FieldValues = new List<AbstractFieldValue> { obsoleteField.Value as AbstractFieldValue }
                };
                await ApiCall.ExecuteAsync(() => api.UpdateTrackerItemFieldAsync(cbId, card)).ConfigureAwait(continueOnCapturedContext: false);
                flag = true;
            }
            return flag;
        }

        public async Task<bool> SetStarted(int cbId)
        {
            TrackerItem item = await LoadTrackerItemByIdAsync(cbId).ConfigureAwait(false);
            // The check short-circuits. An item already in "Obsolete" (any casing, e.g.
            // "OBSOLETE") returns true with no write; otherwise the result is SetFlagAsync's true
            // or false.
            return item.Status.Name.Equals("Obsolete", StringComparison.InvariantCultureIgnoreCase) || await SetFlagAsync(cbId, "Obsolete").ConfigureAwait(false);
        }

        public async Task ClearStarted(TrackerItem cbItem)
        {
            try
            {
                // The method returns early unless the current status is "Obsolete", ignoring case.
                // As a result, only Obsolete items are reset to "New".
                if (cbItem.Status.Name.Equals("New", StringComparison.InvariantCultureIgnoreCase) || !cbItem.Status.Name.Equals("Obsolete", StringComparison.InvariantCultureIgnoreCase))
                    return;
                await SetFlagAsync(cbItem.Id, "New").ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // Any exception, including one from the API call inside SetFlagAsync, is logged as
                // a warning and swallowed. A false result from SetFlagAsync is not reported.
                _logger.Warn(ex, $"Item {cbItem.Id}. Cannot set Flag: Value '{"New"}' not allowed.");
            }
        }

        public async Task<bool> StopAsync(int cbId, string eaGuid)
        {
            CodebeamerRestApiClient client = new CodebeamerRestApiClient(_authenticationProvider, 100000, 50);
            // The item is reloaded inside the call, and the "Stop" action is sent with the item's
            // current description content and content type as its comment.
            ValueTuple<bool, string> valueTuple = await ApiCall.ExecuteAsync(async () =>
            {
                WorkflowActionExecutionResult result = null;
                TrackerItemApi api = new TrackerItemApi(client);
                TrackerItem tracker = null;
                try
                {
                    tracker = await api.LoadTrackerItemByIdAsync(cbId).ConfigureAwait(false);
                    if (tracker != null)
                    {
                        WorkflowActionExecution execution = new WorkflowActionExecution
                        {
                            Action = new WorkflowActionReference
                            {
                                Type = "WorkflowActionReference",
                                Name = "Stop"
                            },
                            Comment = new TrackerItemDescriptionField
                            {
                                Content = tracker.Description.Content,
                                ContentType = tracker.Description.ContentType
                            }
                        };
                        result = await api.PerformActionsAsync(tracker, execution).ConfigureAwait(false);
                    }
                    else
                        _logger.Warn($"Cannot find item with id = {cbId}");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Not possible to call StopAsync()");
                    // Only exceptions whose message contains "locked by" return early with that
                    // message. Other exceptions fall through with result still null and end as
                    // (false, null).
                    if (ex.Message.IndexOf("locked by", StringComparison.InvariantCultureIgnoreCase) >= 0)
                        return ValueTuple.Create<bool, string>(false, ex.Message);
                }
                if (result != null)
                {
                    if (result.Success)
                        return ValueTuple.Create<bool, string>(true, null);
                    _logger.Warn($"Item '{cbId}' not stoped: {result.Message}");
                    return ValueTuple.Create<bool, string>(false, result.Message);
                }
                _logger.Warn($"Item '{cbId}' not stoped");
                return ValueTuple.Create<bool, string>(false, null);
            });
            // Example: a lock error gives (false, "…locked by…"), so a warning with that message
            // is logged and false is returned. A successful action gives (true, null) and no
            // warning.
            if (!valueTuple.Item1)
                _logger.Warn($"Item with id {cbId} (ea_guid: {eaGuid}) cannot be unlocked: {valueTuple.Item2}, ");
            return valueTuple.Item1;
        }
    }
}

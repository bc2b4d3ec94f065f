/*
 * Reads and writes Codebeamer tracker items through generated OpenAPI clients. Each client is
 * built per call from the configuration returned by _authenticationProvider, and most calls go
 * through ApiCall.ExecuteAsync, some with WithRetryPolicy. The code uses the shared caches
 * _itemsById, _itemsByKey, _itemTypesById, _relations and _notLoadedRelations to resolve items and
 * record relations that were changed but not reloaded. Per-item failures usually do not propagate:
 * they go to the logger, TelemetryClient or AddSyncResult. GetApiConnectorAsync fixes the setup
 * order: configuration, then project info, then optionally relations. Attachment methods only act
 * on items that have a description parser, and they keep that parser's local attachment state in
 * step with the server.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Flurl.Http;
using AlraNex.Connect.Codebeamer.Components.OpenApi;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector.Models;
using AlraNex.Connect.Common.Authentication.Api;
using MelteBex.Components.Codebeamer.OpenApi.ManualConstants;
using MelteBex.UniqueMint.Adapters;
using MelteBex.UniqueMint.Contracts;
using Nito.AsyncEx;
using NLog;
using CodebeamerTrackerItem = AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models.CodebeamerTrackerItem;
using Newtonsoft.Json;
using System.IO;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Api;
using System.Net.Http;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector
{ 
    public partial class CodebeamerOpenApiConnector : CodebeamerApiConnector
    {
        /// <summary>
        /// Overridable hook behind GetBaselinesByTrackerIdAsync; this implementation returns an
        /// empty list for every tracker id, so no baselines appear unless a subclass supplies them.
        /// </summary>
        protected virtual async Task<List<CodebeamerBaseline>> LoadBaselinesByTrackerIdAsync(int trackerId)
        {
            return new List<CodebeamerBaseline>();
        }

        /// <summary>
        /// Returns the integer held as text in custom field 3, or -1 when the item is null, has no
        /// custom fields, lacks field 3, holds a non-text value there, or the text is not an
        /// integer. Example: a TextFieldValue of "42" gives 42, and "4x" gives -1.
        /// </summary>
        private int GetNumericCustomFieldValue(TrackerItem trackerItem)
        {
            AbstractFieldValue? fieldValue;
            if ((object)trackerItem == null)
            {
                fieldValue = null;
            }
            else
            {
                List<AbstractFieldValue>? customFields = trackerItem.CustomFields;
                if (customFields == null)
                {
                    fieldValue = null;
                }
                else
                {
                    // Only the first entry with FieldId 3 is used; any later duplicates are
                    // ignored.
                    fieldValue = customFields.FirstOrDefault((AbstractFieldValue p) => p.FieldId == 3);
                }
            }

            AbstractFieldValue? found = fieldValue;
            int number;
            // The pattern match rejects both null and non-text field values, so parsing is only
            // tried on text.
            return (found is TextFieldValue textValue && int.TryParse(textValue.Value, out number)) ? number : (-1);
        }

        /// <summary>
        /// Maps a Codebeamer field type string to the connector's data type. Both choice field
        /// kinds map to YesNo. Any string not listed, including a null Type, falls to Unknown.
        /// </summary>
        private FieldDataTypes GetFieldDataType(AbstractField field)
        {
            return field.Type switch
            {
                "ReferenceField" => FieldDataTypes.Reference,
                "OptionChoiceField" or "TrackerItemChoiceField" => FieldDataTypes.YesNo,
                "UserChoiceField" => FieldDataTypes.UserReference,
                "IntegerField" => FieldDataTypes.Number,
                "DurationField" => FieldDataTypes.Duration,
                "DateField" => FieldDataTypes.Date,
                "WikiTextField" or "TextField" => FieldDataTypes.Text,
                _ => FieldDataTypes.Unknown,
            };
        }

        /// <summary>
        /// Registers the first .rpy-style attachment of an item with that item's description
        /// parser. Nothing happens when no parser exists for itemId, and trackerId is only logged.
        /// </summary>
        private async Task LoadAttachmentInfoByIdAsync(int trackerId, int itemId)
        {
            Trace? logger = Logger as Trace;
            logger.Call("LoadAttachmentInfoAsync", "trackerId", trackerId, "itemId", itemId);
            if (TryGetDescriptionParsersByExternalId(itemId, out var parser))
            {
                try
                {
                    IOpenApiConfiguration config = await (_authenticationProvider.GetOpenApiConfigurationAsync());
                    TrackerItemsAttachmentApi api = new(config);
                    AttachmentSearchResult search = await ApiCall.ExecuteAsync(() => api.SearchWorkitemAttachmentAsync(itemId));
                    // IsRpyFile on the parser decides which attachment counts; when none matches,
                    // the parser is left unchanged.
                    Attachment attachment = search.Attachments.FirstOrDefault((Attachment p) => parser.IsRpyFile(p.Name));
                    if (attachment != null)
                    {
                        // The modification time is converted to UTC before it is stored, and the
                        // diagram guid is passed in both guid positions.
                        parser.CreateUpdateAttachment(parser.DiagramGuid, attachment.ModifiedAt.ToUniversalTime(), attachment.Sha512, parser.DiagramGuid, "", Path.GetExtension(attachment.Name));
                    }
                }
                catch (Exception ex)
                {
                    // Failures in the configuration, search or parser calls are logged with the
                    // item id and not rethrown, so a load continues with the other items.
                    CodebeamerOpenApiConnector._logger.Error(ex, $"LoadAttachmentInfoAsync() - error loading attachment for workitem id {itemId}");
                }
            }
        }

        /// <summary>
        /// Resolves a property to a field in one of two ways. A numeric property name is taken as
        /// the field id and its name comes from the hardcoded table. Otherwise the name is mapped
        /// to an id through fy. Example: a property named "3" gives fieldId 3; a property named
        /// "Status" gives whatever id fy.FieldNameToId assigns.
        /// </summary>
        private AbstractField GetFieldForProperty(IntermediateProperty property, out int fieldId, out string fieldName)
        {
            if (int.TryParse(property.Name, out var id))
            {
                fieldId = id;
                fieldName = FieldIdToHardcodedName(fieldId);
            }
            else
            {
                fieldName = property.Name;
                fieldId = FieldNameToId(fieldName);
            }
            AbstractField field = fy.GetField(fieldId);
            // When the hardcoded table has no name for the id, the field's own name is used, or ""
            // if the field is also unknown. The returned field itself may be null.
            if (string.IsNullOrEmpty(fieldName))
            {
                fieldName = field?.Name ?? "";
            }
            return field;
        }
        public int FieldNameToId(string name)
        {
            return fy.FieldNameToId(name);
        }
        private static string FieldIdToHardcodedName(int fieldId)
        {
            return TrackerFieldsParser.FieldIdToHardcodedName(fieldId);
        }

        /// <summary>
        /// Public entry point for baselines. It simply awaits the overridable loader, so subclasses
        /// change behaviour there.
        /// </summary>
        public async Task<List<CodebeamerBaseline>> GetBaselinesByTrackerIdAsync(int trackerId)
        {
            return await LoadBaselinesByTrackerIdAsync(trackerId);
        }

        /// <summary>
        /// Returns the Codebeamer object id for an item type together with the labels of the status
        /// options whose key matches that id. The result is (-1, null) when the item type has no
        /// entry in ItemTypeMap.
        /// </summary>
        private async Task<(int, IEnumerable<string>)> GetItemTypeStatusOptionsAsync(string itemType, IReaderData<int> readerData)
        {
            int cbObjectId = -1;
            IEnumerable<string> names = null;
            if (readerData.Configuration.ItemTypeMap.TryGetValue(itemType, out var map))
            {
                // The mapped value is used twice: as a string for the status-options query and
                // parsed as an int for the id lookup. A non-numeric mapping therefore throws at
                // int.Parse.
                string source = map.ToString();
                TrackerItemsApi api = new TrackerItemsApi(await _authenticationProvider.GetOpenApiConfigurationAsync());
                List<Option> enums = await ApiCall.ExecuteAsync(() => api.GetStatusChangesEnumOptionsAsync(readerData.Configuration.TrackerId, source));
                if (readerData.ExternalToInternalItemIds.TryGetValue(int.Parse(source), out var id))
                {
                    // The internal item's Name must hold a number; that number becomes the
                    // Codebeamer object id.
                    cbObjectId = int.Parse(((IItemName<int>)readerData.InternalItemsById[id]).Name);
                }
                // Keys and the id are compared as strings. The query is deferred, so it runs when
                // the caller enumerates it. If no internal item was found, it filters for the key
                // "-1".
                names = from p in enums
                        where p.Key.ToString() == cbObjectId.ToString()
                        select p.Label;
            }
            return (cbObjectId, names);
        }

        /// <summary>
        /// Only logs its arguments; the returned tuple always has Item1 = -1 and Item2 left at its
        /// default null.
        /// </summary>
        private async Task<(int, IEnumerable<string>)> GetStatusOptionsOfStatusStringAsync(int trackerId, string status)
        {
            (int, IEnumerable<string>) result = new();
            result.Item1 = -1;
            Trace? logger = Logger as Trace;
            logger.Call("GetStatusOptionsOfStatusStringAsync", "trackerId", trackerId, "status", status);
            return result;
        }

        /// <summary>
        /// Logs the request and yields 0 for any tracker and status.
        /// </summary>
        private async Task<int> GetTrackerItemStatusIdAsync(int trackerId, string status)
        {
            Trace? logger = Logger as Trace;
            logger.Call("GetTrackerItemStatusId", "trackerid", trackerId, "status", status);
            return await Task.FromResult(0);
        }

        /// <summary>
        /// Forwards to CreateOrUpdateRelationAsync. The cast to IWriteTask throws if the given
        /// write task does not also implement that interface.
        /// </summary>
        private async Task UpdateRelationFieldAsync(IPropertyWriteTask writeTask, UpdateTrackerItemField field, IReaderData<int> readerData)
        {
            await CreateOrUpdateRelationAsync((IWriteTask)writeTask, field, readerData);
        }

        /// <summary>
        /// For each intermediate reference, adds a relation from the source item to the target item
        /// on the server and returns an AbstractReference for every source that was updated.
        /// Failures do not stop the loop; each becomes an error sync result, a log entry and
        /// usually a telemetry event.
        /// </summary>
        private async Task<List<AbstractReference>> CreateReferencesAsync(List<IntermediateReference> intermediateReferences, string groupName, IReaderData<int> readerData)
        {
            Trace? logger = Logger as Trace;
            List<AbstractReference> references = new();
            foreach (IntermediateReference item in intermediateReferences)
            {
                // The ids start at -1 so that the error results built in the catch blocks still
                // carry a value when a lookup failed before assignment.
                int source = -1;
                int target = -1;
                string additionalInformation = "";
                try
                {
                    if (logger != null)
                    {
                        logger.Call("CreateReferences", "reference.Name", item.Name);
                    }
                    string roleReference;
                    // A reference without a target is only logged. It produces neither a relation
                    // nor a sync result.
                    if (item.Target == null)
                    {
                        logger.Error("CreateReferences", "do not have a target");
                    }
                    else
                    {
                        // A target with an external reference is logged but still processed as a
                        // normal target.
                        if (item.Target.External != null)
                        {
                            logger.Error("CreateReferences", "target has an external reference");
                        }
                        // Maps the intermediate role to a Codebeamer relation type path. "Depends
                        // Upon" and "Connected To" both become "/supplierOf", and any unlisted
                        // role becomes "/subsidiaryOf".
                        switch (item.Role)
                        {
                        default:
                            roleReference = "/subsidiaryOf";
                            break;
                        case "Depends Upon":
                            roleReference = "/supplierOf";
                            break;
                        case "Dependency":
                            roleReference = "/clientOf";
                            break;
                        case "has Child":
                            roleReference = "/partOf";
                            break;
                        case "realizes":
                            roleReference = "/realizationOf";
                            break;
                        case "Connected To":
                            roleReference = "/supplierOf";
                            break;
                        }
                        TrackerItem trackerItem;
                        try
                        {
                            // A failure while resolving the source lands in the catch below, which
                            // reports that the reference cannot be created.
                            source = FindCodebeamerItemFromIntermediateTransferObject((IIntermediateTransferObject<Identifier>)item.Source);
                            try
                            {
                                // A NullReferenceException from the target lookup is turned into
                                // the marker -2 rather than an error. The -2 path skips the API
                                // update and reaches the "target does not exist" result after this
                                // try block.
                                target = FindCodebeamerItemFromIntermediateTransferObject((IIntermediateTransferObject<Identifier>)item.Target);
                            }
                            catch (NullReferenceException)
                            {
                                target = -2;
                                additionalInformation = "Target with this EA guid is not unique or nor pointing to anything.";
                            }
                            if (target != -2)
                            {
                                TrackerItemsApi api = new TrackerItemsApi(await _authenticationProvider.GetOpenApiConfigurationAsync()).WithRetryPolicy();
                                trackerItem = await ApiCall.ExecuteAsync(() => api.GetTrackerItemAsync(source));
                                // When the source item cannot be fetched, the reference is skipped
                                // without any sync result.
                                if (trackerItem == null)
                                {
                                    continue;
                                }
                                // The relation type's Id, MetaName and Name are all set to the
                                // role path; the target id is filled in right after construction.
                                CreateRelation relation = new CreateRelation
                                {
                                    Type = new CreateRelationType
                                    {
                                        Id = roleReference,
                                        BackAssociationToRoot = true,
                                        MetaName = roleReference,
                                        Name = roleReference
                                    },
                                    To = new RelationRef(),
                                    RoleName = "",
                                    Comment = ""
                                };
                                relation.To.Id = target;
                                if (trackerItem.Relations == null)
                                {
                                    trackerItem.Relations = new List<AbstractRelation>();
                                }
                                // The new relation is appended to the relations already on the
                                // item, so the update below sends the full list rather than only
                                // the new link.
                                trackerItem.Relations.Add(relation);
                                TrackerItem trackerItem2 = trackerItem;
                                UpdateTrackerItem updateTrackerItem = new UpdateTrackerItem
                                {
                                    Relations = trackerItem.Relations != null ? trackerItem.Relations.ConvertAll(ConvertToAbstractUpdateRelation) : null
                                };
                                if (trackerItem.Type != null)
                                {
                                    updateTrackerItem.Type = new UpdateTrackerItemType
                                    {
                                        Id = trackerItem.Type.Id,
                                        WebUrl = trackerItem.Type.WebUrl
                                    };
                                }
                                // Version is copied from the fetched item alongside the type, so
                                // the update refers to the item state that was just read.
                                updateTrackerItem.Version = trackerItem.Version;
                                await ApiCall.ExecuteAsync(() => api.UpdateTrackerItemAsync(source, updateTrackerItem));
                                // trackerItem2 refers to the same fetched object, so the returned
                                // label and type are those of the source item.
                                references.Add(new AbstractReference
                                {
                                    Id = source,
                                    Label = trackerItem2.Name,
                                    Type = trackerItem2.Type
                                });
                                continue;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Errors from the lookup, fetch or update of this reference are
                            // reported to telemetry and recorded as an error result for the
                            // source, and then the next reference is processed.
                            await TelemetryClient.TrackExceptionAsync(ex, new Dictionary<string, string>
                            {
                                {
                                    "Location",
                                    "ConnectorUniqueMint.CodebeamerOpenApiConnector.CreateReferences"
                                }
                            }, new Dictionary<string, double>());
                            base.AddSyncResult(new SyncItemResult<int>(source, item.Source.Id, "", "", "Reference ('" + item.Name + "') cannot be created.", SyncOperation.Create, SyncResult.Error));
                            logger.Error("CreateReferences", ex.Message);
                            continue;
                        }
                        // Reached only when target is -2. The sync result carries the cached
                        // source item's name and type name when the source is cached, and null
                        // otherwise.
                        _itemsById.TryGetValue(source, out var value);
                        base.AddSyncResult(new SyncItemResult<int>(source, item.Source.Id, ((IItemName<int>)value)?.Name, ((IItemName<int>)value?.ItemType)?.Name, $"Reference to target id '{item.Target.Id}' cannot be created because target does not exist ('{item.GroupName}').", SyncOperation.Create, SyncResult.Error));
                        continue;
                    }
                }
                catch (Exception ex2)
                {
                    // Catches anything thrown outside the inner try, such as an exception from the
                    // logging calls. It still records an error result using whatever source id had
                    // been reached.
                    await TelemetryClient.TrackExceptionAsync(ex2, new Dictionary<string, string>
                    {
                        {
                            "Location",
                            "ConnectorUniqueMint.CodebeamerOpenApiConnector.CreateReferences"
                        }
                    }, new Dictionary<string, double>());
                    logger.Error("CreateReferences", ex2.Message);
                    _itemsById.TryGetValue(source, out var value2);
                    base.AddSyncResult(new SyncItemResult<int>(source, item.Source.Id, ((IItemName<int>)value2)?.Name, ((IItemName<int>)value2?.ItemType)?.Name, $"Reference to target id '{item.Target.Id}' cannot be created.", SyncOperation.Create, SyncResult.Error));
                }
            }
            return references;
        }

        private static bool IsNumeric(string value)
        {
            return int.TryParse(value, out var _);
        }

        /// <summary>
        /// Pushes an item's name and converted description to the server, but only when
        /// IsFieldUpdateOfRequirementsRequiredAsync says the field needs it. Errors are logged and
        /// sent to telemetry, never rethrown.
        /// </summary>
        private async Task UpdateFieldsIfNeededAsync(int itemId, string fieldName, IReaderData<int> readerData, IWriteTask writeTask = null)
        {
            Trace? logger = Logger as Trace;
            logger.Call("UpdateFieldsIfNeidedAsync", "itemId", itemId, "fieldName", fieldName);
            if (!(await IsFieldUpdateOfRequirementsRequiredAsync(itemId, fieldName)))
            {
                return;
            }
            // The read lock is taken before the try, and released in the finally even on the early
            // return when the item is not cached.
            ItemLocker locker = new(writeTask);
            locker.EnterReadLock();
            try
            {
                if (!_itemsById.TryGetValue(itemId, out var value))
                {
                    return;
                }
                // Both values come from the cached item. FillTextField with disableLinkRole
                // converts the description before it is sent, and the Description field is located
                // through FieldNameToId.
                await new TrackerItemsApi(await _authenticationProvider.GetOpenApiConfigurationAsync()).WithRetryPolicy().UpdateTrackerItemAsync(itemId, new UpdateTrackerItem
                {
                    Name = ((IItemName<int>)value).Name,
                    Description = FillTextField(((IItemCustom<int>)value)[FieldNameToId("Description")].Value?.ToString(), disableLinkRole: true)
                });
            }
            catch (Exception ex)
            {
                await TelemetryClient.TrackExceptionAsync(ex, new Dictionary<string, string>
            {
                {
                    "Location",
                    "ConnectorUniqueMint.CodebeamerOpenApiConnector.UpdateFieldsIfNeidedAsync"
                }
            }, new Dictionary<string, double>());
                logger.Error("UpdateFieldsIfNeidedAsync", ex.Message);
            }
            finally
            {
                locker.ExitReadLock();
            }
        }

        /// <summary>
        /// Creates the item in the configured tracker. The call goes straight to the client,
        /// without ApiCall.ExecuteAsync or a retry policy, and any exception propagates to the
        /// caller.
        /// </summary>
        private async Task CreateTrackerItemAsync(TrackerItem trackerItem)
        {
            await new TrackerItemsApi(await _authenticationProvider.GetOpenApiConfigurationAsync()).CreateTrackerItemAsync(_configuration.TrackerId, trackerItem);
        }

        /// <summary>
        /// True only for the "Description" field of a cached item whose Status can be read as a
        /// non-null choice reference. An exception while reading the status also yields true, and
        /// every other case yields false.
        /// </summary>
        private async Task<bool> IsFieldUpdateOfRequirementsRequiredAsync(int itemId, string fieldName)
        {
            bool result = false;
            Trace? logger = Logger as Trace;
            logger.Call("IsFieldUpdateOfRequirementsRequiredAsync", "itemId", itemId, "fieldName", fieldName);
            if (_itemsById.TryGetValue(itemId, out var value))
            {
                if (fieldName == "Description")
                {
                    try
                    {
                        ChoiceOptionReference status = ((IItemCustom<int>)((IItem<int, ChoiceOptionReference>)value).StatusPrim).Get<ChoiceOptionReference>("Status");
                        if (status == null)
                        {
                            return false;
                        }
                        return true;
                    }
                    catch (Exception ex)
                    {
                        logger.Call("IsFieldUpdateOfRequirementsRequiredAsync", (object)("EXCEPTION: " + ex.Message));
                        return true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// False unless the cached item has a status and its item type has a workflow stored under
        /// the item type's own id. In that case the authentication provider decides whether the
        /// transition is allowed.
        /// </summary>
        private async Task<bool> IsTrackerItemsWorkflowAutoTransferAllowedAsync(int itemId)
        {
            bool result = false;
            Trace? logger = Logger as Trace;
            logger.Call("IsTrackerItemsWorkflowAutoTransferAllowed", "itemId", itemId);
            if (_itemsById.TryGetValue(itemId, out var value))
            {
                ChoiceOptionReference status = ((IItemCustom<int>)((IItem<int, ChoiceOptionReference>)value).StatusPrim).Get<ChoiceOptionReference>("Status");
                if (status == null)
                {
                    return result;
                }
                int id = status.Id;
                if (_itemTypesById.TryGetValue(((IItem<int>)((IItem<int, ChoiceOptionReference>)value).ItemType).Id, out var value2) && value2.WorkFlows.TryGetValue(((IEntityId<int>)value2).Id, out var value3))
                {
                    return await _authenticationProvider.IsStateTransitionAllowedAsync(((WorkflowIdentity)value3).TrackerId, ((WorkflowIdentity)value3).WorkflowId, await GetTrackerItemStatusIdAsync(((IEntityId<int>)value2).Id, status?.ToString()), await GetTrackerItemStatusIdAsync(((IEntityId<int>)value2).Id, status?.ToString()));
                }
            }
            return result;
        }

        /// <summary>
        /// Logs the request and returns false for every item and status.
        /// </summary>
        private async Task<bool> IsStateTransitionAllowedAsync(int itemId, string newStatus)
        {
            bool result = false;
            Trace? logger = Logger as Trace;
            logger.Call("IsStateTransitionAllowed", "itemId", itemId, "newStatus", newStatus);
            return result;
        }

        /// <summary>
        /// Wraps a fetched API item in a CodebeamerTrackerItem of its named type and publishes it
        /// in both caches. It throws ApiConnectorException when the type name is not among the
        /// loaded item types.
        /// </summary>
        public IItem<int> AddNewItem(TrackerItem apiItem)
        {
            if (_itemTypesByName.TryGetValue(apiItem.TypeName, out var value))
            {
                CodebeamerTrackerItem codebeamerTrackerItem = new CodebeamerTrackerItem(apiItem, this, value);
                // Both immutable dictionaries are replaced under one lock, so concurrent adds do
                // not lose each other's entries. SetItem overwrites any existing entry with the
                // same id or key.
                using (_addUpdateItemLock.Lock())
                {
                    _itemsById = _itemsById.SetItem(((ItemApi<int>)codebeamerTrackerItem).Id, codebeamerTrackerItem);
                    _itemsByKey = _itemsByKey.SetItem(((ItemApi<int>)codebeamerTrackerItem).Key, codebeamerTrackerItem);
                }
                return codebeamerTrackerItem;
            }
            throw new ApiConnectorException("Item type '" + apiItem.TypeName + "' not found.");
        }

        /// <summary>
        /// Builds the item type synchronously with an empty field list and returns it as an already
        /// completed task.
        /// </summary>
        protected override Task<IItemType<int>> CreateItemTypeAsync(int rootId, int itemTypeId, CancellationToken cancellationToken)
        {
            CodebeamerItemType value = new CodebeamerItemType(rootId, itemTypeId, new List<IItemField<int>>());
            return Task.FromResult<IItemType<int>>(value);
        }

        /// <summary>
        /// Configuration must exist before project info is loaded, and project info is loaded
        /// before relations. Relations are loaded only when EnableLoadingRelation is set. The
        /// connector returns itself as the IApiConnector.
        /// </summary>
        protected override async Task<IApiConnector<int>> GetApiConnectorAsync(int trackerId, CancellationToken cancellationToken)
        {
            Trace? logger = Logger as Trace;
            logger.Call("GetApiConnectorAsync", "trackerId", trackerId);
            if (CbConfig == null)
            {
                InstantiateOpenApiConfiguration(_configuration.EndPoint);
            }
            logger?.Call("GetApiConnectorAsync Loading project info");
            await LoadProjectInfoAsync();
            logger?.Call("GetApiConnectorAsync Loading links if needed", "EnableLoadingRelation", _configuration.EnableLoadingRelation);
            if (_configuration.EnableLoadingRelation)
            {
                await LoadRelationsAsync(trackerId);
            }
            return this;
        }

        /// <summary>
        /// Stores eaGuid in the configured EA GUID custom field of an item. It returns true only
        /// when the fetch and update both succeed; failures are logged and give false.
        /// </summary>
        protected override async Task<bool> CreateEALinkAsync(int itemId, string eaGuid, CancellationToken cancellationToken)
        {
            IOpenApiConfiguration configuration = await _authenticationProvider.GetOpenApiConfigurationAsync();
            Trace? logger = Logger as Trace;
            logger.Call("CreateEALinkAsync", "ItemId", itemId, "EaGuid", eaGuid);
            bool performed = false;
            try
            {
                TrackerItemsApi trackerItemApi = new TrackerItemsApi(configuration).WithRetryPolicy();
                TrackerItem trackerItem = await ApiCall.ExecuteAsync(() => trackerItemApi.GetTrackerItemAsync(itemId, (List<string>)null, true));
                CustomField value = new CustomField
                {
                    FieldId = _configuration.EAGuidFieldId,
                    Type = "TextFieldValue",
                    Value = eaGuid
                };
                // Existing custom fields are copied except any entry for the EA GUID field, so
                // after the new value is appended the item has exactly one entry for that field.
                // Missing custom fields are treated as an empty list.
                List<CustomField> list = (from p in trackerItem.CustomFields ?? new()
                                          where p.FieldId != _configuration.EAGuidFieldId
                                          select new CustomField
                                          {
                                              FieldId = p.FieldId,
                                              Type = p.Type,
                                              Value = p.Value
                                          }).ToList();
                list.Add(value);
                // The primary status is sent only when the fetched item has one, so items without
                // a status are updated with custom fields alone.
                if (trackerItem.StatusPrim != null)
                {
                    await ApiCall.ExecuteAsync(() => trackerItemApi.UpdateTrackerItemAsync(itemId, new UpdateTrackerItem
                    {
                        CustomFields = list,
                        StatusPrim = trackerItem.StatusPrim
                    }));
                }
                else
                {
                    await ApiCall.ExecuteAsync(() => trackerItemApi.UpdateTrackerItemAsync(itemId, new UpdateTrackerItem
                    {
                        CustomFields = list
                    }));
                }
                logger.Trace("EA GUID has been stored successfully:{0}", eaGuid);
                performed = true;
            }
            catch (Exception ex)
            {
                logger.Error(ex, "EA GUID created but not updated on CB item with id '{0}': {1}", itemId, ex.Message);
            }
            return performed;
        }

        /// <summary>
        /// Tries to read the JSON error body of an ApiException as ApiExceptionInfo. Any failure
        /// during deserialization is swallowed, and the method then returns false with info left
        /// null.
        /// </summary>
        private bool TryGetApiExceptionInfo(ApiException exception, out ApiExceptionInfo info)
        {
            bool result = false;
            info = null;
            try
            {
                info = JsonConvert.DeserializeObject<ApiExceptionInfo>(exception.ErrorContent?.ToString());
                result = info != null;
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Gathers every distinct workflow of every loaded item type, fetches their status
        /// transitions in parallel, and logs the transitions from results flagged false. The
        /// returned value comes entirely from the base implementation.
        /// </summary>
        public override async Task<Result<HashSet<string>>> GetAllLinkRolesAsync(CancellationToken cancellationToken)
        {
            Trace? logger = Logger as Trace;
            logger.Call("GetAllLinkRolesAsync called.");
            List<WorkflowIdentity> workflows = new List<WorkflowIdentity>();
            foreach (CodebeamerItemType item in _itemTypesById.Values)
            {
                ImmutableList<ItemTypeStatusWorkflow> itemTypeWorkflows = await ApiCall.ExecuteAsync(async () => await new ItemTypeSettingsApi(await _authenticationProvider.GetOpenApiConfigurationAsync()).WithRetryPolicy().GetItemTypeStatusWorkflowsAsync(item.Id));
                if (itemTypeWorkflows == null)
                {
                    continue;
                }
                foreach (ItemTypeStatusWorkflow workflow in itemTypeWorkflows)
                {
                    // Each pair is added only once, so a workflow shared by several responses is
                    // queried a single time. The item type id is stored as the tracker id of the
                    // pair.
                    if (!workflows.Contains(new WorkflowIdentity(item.Id, workflow.Id)))
                    {
                        workflows.Add(new WorkflowIdentity(item.Id, workflow.Id));
                    }
                }
            }
            StatusTransitionApi statusTransitionApi = new StatusTransitionApi(await _authenticationProvider.GetOpenApiConfigurationAsync());
            // One request task is started per workflow, and Task.WhenAll awaits them together. If
            // any request throws, the await rethrows and the base call is not reached.
            IEnumerable<Task<(bool, List<StatusTransition>)>> first = from p in workflows
                                                                      select ApiCall.ExecuteAsync(() => statusTransitionApi.GetWorkflowStatusTransitionsAsync(p.TrackerId, p.WorkflowId));
            (bool, List<StatusTransition>)[] array = await Task.WhenAll(first);
            (bool, List<StatusTransition>)[] array2 = array;
            for (int i = 0; i < array2.Length; i++)
            {
                (bool, List<StatusTransition>) transitionsTuple = array2[i];
                // Tuples whose flag is true are skipped; for the rest, each returned transition is
                // logged as an error.
                if (transitionsTuple.Item1)
                {
                    continue;
                }
                foreach (StatusTransition transition in transitionsTuple.Item2)
                {
                    logger.Error("GetAllLinkRolesAsync", $"Failed to get status transitions from '{transition.FromStatus?.ToString()}'  to '{transition.ToStatus?.ToString()}'");
                }
            }
            return await base.GetAllLinkRolesAsync();
        }

        /// <summary>
        /// Buckets write tasks by how deep each one sits in its ownership chain within the same
        /// set. Example: if A has no owner, B is owned by A and C by B, the result is {0:[A],
        /// 1:[B], 2:[C]}. Each depth is computed by scanning the whole sequence, so cost grows
        /// quadratically, and key order is not sorted by depth.
        /// </summary>
        private static Dictionary<int, List<T>> GroupByOwnerDepth<T>(IEnumerable<T> tasks) where T : IWriteTask
        {
            Dictionary<int, List<T>> dictionary = new Dictionary<int, List<T>>();
            foreach (T item in tasks)
            {
                int key = GetOwnerDepth(tasks, item);
                if (!dictionary.TryGetValue(key, out var value))
                {
                    value = new List<T>();
                    dictionary.Add(key, value);
                }
                value.Add(item);
            }
            return dictionary;
        }

        /// <summary>
        /// Records an association between a cached item and relationValue under the given role, on
        /// the server and in _relations. It returns false only when the item is not cached. Server
        /// calls are made only for CodebeamerTrackerItem instances, yet the local record is still
        /// added for other item kinds.
        /// </summary>
        private async Task<bool> CheckOrRepairRequirementRelationAsync(int itemId, string fieldName, string relationValue, string role)
        {
            bool performed = false;
            Trace? logger = Logger as Trace;
            logger.Call("CheckOrRepairRequirementRelationAsync", "Work Item", itemId, "fieldName", fieldName, "value", relationValue, "role", role);
            if (!_itemsById.TryGetValue(itemId, out var value))
            {
                return performed;
            }
            int num;
            switch (fieldName)
            {
            case "Implemented By":
                {
                    if (value is CodebeamerTrackerItem)
                    {
                        await ApiCall.ExecuteAsync(() => new TrackerItemsApi(_authenticationProvider.GetOpenApiConfiguration()).WithRetryPolicy().SetAssociationAsync(itemId, relationValue, role));
                    }
                    break;
                }
            case "Allocated To":
                {
                    if (value is CodebeamerTrackerItem)
                    {
                        await ApiCall.ExecuteAsync(() => new TrackerItemsApi(_authenticationProvider.GetOpenApiConfiguration()).WithRetryPolicy().SetAssociationAsync(itemId, relationValue, role));
                    }
                    break;
                }
            case "Depends Upon":
                {
                    if (value is CodebeamerTrackerItem)
                    {
                        await ApiCall.ExecuteAsync(() => new TrackerItemsApi(_authenticationProvider.GetOpenApiConfiguration()).WithRetryPolicy().SetAssociationAsync(itemId, relationValue, role));
                    }
                    break;
                }
            default:
                {
                    if (value is CodebeamerTrackerItem)
                    {
                        // The source item is fetched here, but when relationValue is numeric the
                        // variable is replaced by the target item before it is used.
                        TrackerItem name = await ApiCall.ExecuteAsync(() => new TrackerItemsApi(_authenticationProvider.GetOpenApiConfiguration()).WithRetryPolicy().GetTrackerItemAsync(itemId, (List<string>)null, true));
                        // A numeric relation value names the target item, which is fetched and
                        // rewritten in that case.
                        if (int.TryParse(relationValue, out num))
                        {
                            name = await ApiCall.ExecuteAsync(() => new TrackerItemsApi(_authenticationProvider.GetOpenApiConfiguration()).WithRetryPolicy().GetTrackerItemAsync(num, (List<string>)null, true));
                            name.Name = FillTextField(name.Name);
                            name.Description = FillTextField(name.Description);
                            await ApiCall.ExecuteAsync(() => new TrackerItemsApi(_authenticationProvider.GetOpenApiConfiguration()).WithRetryPolicy().UpdateTrackerItemAsync(num, name.ConvertToUpdateTrackerItem()));
                        }
                        else
                        {
                            await ApiCall.ExecuteAsync(() => new TrackerItemsApi(_authenticationProvider.GetOpenApiConfiguration()).WithRetryPolicy().SetAssociationAsync(itemId, relationValue, role));
                        }
                    }
                    break;
                }
            }
            // The local list is created on first use for the item. The new entry gets a To.Id of
            // -1 for non-numeric values and keeps the raw value as Summary, so Contains decides
            // whether it is a duplicate.
            if (!_relations.TryGetValue(itemId, out var value2))
            {
                value2 = new List<AbstractRelation>();
                _relations.Add(itemId, value2);
            }
            AbstractRelation item = new AbstractRelation
            {
                To = new RelationRef
                {
                    Id = ((!int.TryParse(relationValue, out num)) ? (-1) : num),
                    Summary = relationValue
                },
                Type = new RelationRefType
                {
                    Name = $"Association ({role})"
                }
            };
            if (!value2.Contains(item))
            {
                value2.Add(item);
                logger.Call("CheckOrRepairRequirementRelationAsync", "List", value2.Count);
            }
            performed = true;
            // Marks the item so that its relations are treated as changed but not reloaded from
            // the server.
            _notLoadedRelations.Add(itemId);
            return performed;
        }

        /// <summary>
        /// Adds one relation to a cached item's local list and sends the item's relations and type
        /// to the server. It returns false when the item is not cached, has no local relation list
        /// yet, or already contains the relation.
        /// </summary>
        private async Task<bool> CheckOrRepairRequirementsRelationAsync(int itemId, string entity)
        {
            bool result = false;
            Trace? logger = Logger as Trace;
            logger.Call("CheckOrRepairRequirementsRelationAsync", "Work Item", itemId, "entity", entity);
            if (_itemsById.TryGetValue(itemId, out var value))
            {
                int result2;
                // Items whose type id equals the id resolved for "Requirements" get a relation to
                // themselves. Other items get a relation to the numeric entity id, or null when
                // entity is not a number.
                AbstractRelation abstractRelation = ((((IItem<int>)value).ItemType.Id != FieldNameToId("Requirements")) ? (int.TryParse(entity, out result2) ? new AbstractRelation
                {
                    To = new RelationRef
                    {
                        Id = result2
                    }
                } : null) : new AbstractRelation
                {
                    To = new RelationRef
                    {
                        Id = ((IItem<int>)value).Id
                    }
                });
                if (!_relations.TryGetValue(itemId, out var value2))
                {
                    return result;
                }
                if (value2.Contains(abstractRelation))
                {
                    return result;
                }
                value2.Add(abstractRelation);
                // The relations sent are converted from the item's own AbstractRelations, not from
                // the local list just extended.
                await ApiCall.ExecuteAsync(() => new TrackerItemsApi(_authenticationProvider.GetOpenApiConfiguration()).WithRetryPolicy().UpdateTrackerItemAsync(itemId, new UpdateTrackerItem
                {
                    Relations = ((ItemApi<int>)value).AbstractRelations.ConvertAll(ConvertUpdateRelation),
                    Type = new UpdateTrackerItemType
                    {
                        Id = ((IItem<int>)value).ItemType.Id
                    }
                }));
                _notLoadedRelations.Add(itemId);
                result = true;
                return result;
            }
            return result;
        }

        /// <summary>
        /// Extracts an HTTP status from a Flurl exception (when it has one) or from an
        /// ApiException's ErrorCode, and compares it. Any other exception type, or a Flurl
        /// exception with no status, gives false. Example: a FlurlHttpException with status 404
        /// checked against NotFound gives true.
        /// </summary>
        private static bool HasStatusCode(Exception exception, HttpStatusCode statusCode)
        {
            HttpStatusCode? httpStatusCode = ((!(exception is FlurlHttpException flurlHttpException)) ? ((exception is ApiException ex) ? new HttpStatusCode?((HttpStatusCode)ex.ErrorCode) : null) : ((HttpStatusCode?)(flurlHttpException.StatusCode.HasValue ? new HttpStatusCode?((HttpStatusCode)flurlHttpException.StatusCode.GetValueOrDefault()) : null)));
            if (httpStatusCode.HasValue)
            {
                return httpStatusCode.Value == statusCode;
            }
            return false;
        }

        /// <summary>
        /// Compares the property name with the numeric id of "Name" as text, so only properties
        /// named by id match. Example: if FieldNameToId returns 3, the name "3" matches and "Name"
        /// does not.
        /// </summary>
        private bool IsNameProperty(IntermediateProperty property)
        {
            return property.Name == FieldNameToId("Name").ToString();
        }

        /// <summary>
        /// Same id-as-text comparison as IsNameProperty, for the "Description" field.
        /// </summary>
        private bool IsDescriptionProperty(IntermediateProperty property)
        {
            return property.Name == FieldNameToId("Description").ToString();
        }

        /// <summary>
        /// Uploads the cached diagram stream as a new attachment of the item, records the server's
        /// attachment data in the parser, commits it, and then sends the item's updated custom
        /// fields. Nothing happens when the item has no parser.
        /// </summary>
        private async ValueTask CreateUpdateAttachmentAsync(CodebeamerTrackerItem item, CancellationToken cancellationToken)
        {
            if (TryGetDescriptionParsersByExternalId(((ItemApi<int>)item).Id, out var parser))
            {
                TrackerItemsAttachmentApi api = new TrackerItemsAttachmentApi(await _authenticationProvider.GetOpenApiConfigurationAsync());
                // Returns without uploading when the parser's commit message equals
                // CodebeamerServerPushCommitMessage.
                if (parser.CommitMessage == CodebeamerServerPushCommitMessage)
                {
                    return;
                }
                MemoryStream memStream;
                Attachment result;
                try
                {
                    // A failure while building the stream is logged and sent to telemetry, and the
                    // method returns before any upload.
                    memStream = GetEACacheStreamFromParser(parser);
                }
                catch (Exception ex)
                {
                    ((Trace)(object)Logger).Error("", "", ex.Message);
                    TelemetryClient.TrackException(ex, new Dictionary<string, string>
                {
                    {
                        "Location",
                        "ConnectorUniqueMint.CodebeamerOpenApiConnector.CreateUpdateAttachmentAsync"
                    }
                }, new Dictionary<string, double>());
                    return;
                }
                result = await api.CreateAttachmentAsync(item.Id, new Optional<HttpContent>(new StreamContent(memStream)));
                if (result != null)
                {
                    // The local info must be updated before CommitRpy so the commit stores the
                    // server's timestamps, SHA-512 and attachment id. The extension is always
                    // recorded as ".rpy".
                    parser.UpdateLocalInfo(parser.DiagramGuid, result.CreatedAt, result.ModifiedAt, result.Sha512, result.Id.ToString(), ".rpy");
                    parser.CommitRpy();
                    await ApiCall.ExecuteAsync(() => new TrackerItemsApi(_authenticationProvider.GetOpenApiConfiguration()).WithRetryPolicy().UpdateTrackerItemAsync(item.Id, new UpdateTrackerItem
                    {
                        CustomFields = item.UpdatedCustomFields.ConvertAll(ConvertToUpdateCustomField)
                    }));
                }
            }
        }

        /// <summary>
        /// Rewrites the source item with the values just fetched from the server, then sets an
        /// association from it to the relation's target using the relation name as the role.
        /// Nothing happens when the source is not cached.
        /// </summary>
        private async ValueTask UpdateItemRelationAsync(CodebeamerItemRelation relation, CancellationToken cancellationToken)
        {
            UpdateTrackerItem UpdateTrackerItem = null;
            if (_itemsById.TryGetValue(((CodebeamerTrackerItem)relation.Source).Id, out var value))
            {
                TrackerItemsApi FirstTrackerItem = new TrackerItemsApi(await _authenticationProvider.GetOpenApiConfigurationAsync());
                TrackerItem trackerItem = await FirstTrackerItem.GetTrackerItemAsync(((ItemApi<int>)value).Id, (List<string>)null, true);
                // Version, name, description, type and project are copied from the fresh copy.
                // Status, parent, plans and relations are added below only when present, so the
                // update resends the item's current state.
                UpdateTrackerItem = new UpdateTrackerItem
                {
                    Version = trackerItem.Version,
                    CustomFields = null,
                    Name = trackerItem.Name,
                    Description = trackerItem.Description,
                    Type = new UpdateTrackerItemType
                    {
                        Id = trackerItem.Type.Id,
                        WebUrl = trackerItem.Type.WebUrl
                    },
                    Project = new UpdateTrackerProjectRef
                    {
                        Id = trackerItem.Tracker.Project.Id,
                        WebUrl = trackerItem.Tracker.Project.WebUrl
                    }
                };
                if (trackerItem.StatusPrim != null)
                {
                    UpdateTrackerItem.StatusPrim = trackerItem.StatusPrim;
                }
                // The fetched custom fields are sent back unchanged, replacing the null set in the
                // initializer.
                UpdateTrackerItem.CustomFields = trackerItem.CustomFields;
                if (trackerItem.Parent != null)
                {
                    UpdateTrackerItem.Parent = new UpdateTrackerItemParentRef
                    {
                        Id = trackerItem.Parent.Id,
                        WebUrl = trackerItem.Parent.WebUrl
                    };
                }
                if (trackerItem.Plans != null)
                {
                    UpdateTrackerItem.Plans = trackerItem.Plans.ConvertAll(ConvertToUpdatePlan);
                }
                UpdateTrackerItem.Relations = trackerItem.Relations?.ConvertAll(ConvertToAbstractUpdateRelation);
                await ApiCall.ExecuteAsync(async () => await FirstTrackerItem.UpdateTrackerItemAsync(((ItemApi<int>)value).Id, UpdateTrackerItem));
                // The association is set after the update completes and is called directly,
                // without ApiCall.ExecuteAsync.
                await FirstTrackerItem.SetAssociationAsync(((ItemApi<int>)value).Id, relation.Target.Id.ToString(), relation.Name);
            }
        }

        /// <summary>
        /// Same lookup as LoadAttachmentInfoByIdAsync, but keyed by a cached item. The parser
        /// lookup is also inside the try, so any failure is logged rather than thrown.
        /// </summary>
        private async ValueTask LoadAttachmentInfoAsync(CodebeamerTrackerItem item, CancellationToken cancellationToken)
        {
            try
            {
                if (TryGetDescriptionParsersByExternalId(((ItemApi<int>)item).Id, out var parser))
                {
                    IOpenApiConfiguration config = await _authenticationProvider.GetOpenApiConfigurationAsync();
                    TrackerItemsAttachmentApi api = new(config);
                    AttachmentSearchResult search = await ApiCall.ExecuteAsync(() => api.SearchWorkitemAttachmentAsync(item.Id));
                    Attachment attachment = search.Attachments.FirstOrDefault((Attachment p) => parser.IsRpyFile(p.Name));
                    if (attachment != null)
                    {
                        parser.CreateUpdateAttachment(parser.DiagramGuid, attachment.ModifiedAt.ToUniversalTime(), attachment.Sha512, parser.DiagramGuid, "", Path.GetExtension(attachment.Name));
                    }
                }
            }
            catch (Exception ex)
            {
                CodebeamerOpenApiConnector._logger.Error(ex, $"LoadAttachmentInfoAsync() - error loading attachment for workitem id {((ItemApi<int>)item).Id}");
            }
        }

        /// <summary>
        /// Records an error sync result for a reference whose target could not be used. The
        /// source's name and type name are filled in only when its internal id maps to an external
        /// id that is cached.
        /// </summary>
        private void AddUnresolvedReferenceResult(IReaderData<int> readerData, IntermediateReference reference, int target, string information)
        {
            int num = -1;
            string text = "";
            string text2 = "";
            if (readerData.InternalToExternalIds.TryGetValue(reference.Source.Id, out num) && _itemsById.TryGetValue(num, out var value))
            {
                text = ((IItemName<int>)value).Name;
                text2 = ((IItemName<int>)value.ItemType)?.Name;
            }
            // -2 is the marker for a target ea_guid found more than once, and it gets its own
            // message with the extra information. Any other target value is reported as a missing
            // target.
            if (target == -2)
            {
                AddSyncResult(new SyncItemResult<int>(num, reference.Source.Id, text, text2, $"Reference to target id '{reference.Target.Id}' cannot be resolved as ea_guid found at least twice ({information}).", SyncOperation.Create, SyncResult.Error));
            }
            else
            {
                AddSyncResult(new SyncItemResult<int>(num, reference.Source.Id, text, text2, $"Reference to target id '{reference.Target.Id}' cannot be created because target does not exist ('{reference.GroupName}').", SyncOperation.Create, SyncResult.Error));
            }
        }

        /// <summary>
        /// Counts how many owners above a task are present in the same set. It returns 0 when the
        /// task has no owner guid or its owner is not among the tasks. Example: C owned by B, owned
        /// by A, with A unowned, gives 2 for C.
        /// </summary>
        internal static int GetOwnerDepth<T>(IEnumerable<T> tasks, T task) where T : IWriteTask
        {
            if (task.IntermediateObjectOwnerGuid == (Identifier)null)
            {
                return 0;
            }
            // The owner is matched by comparing each task's IntermediateStringGuid with the Id of
            // the task's OwnedBy object, and the first match is used.
            T owner = tasks.FirstOrDefault(p => p.IntermediateStringGuid == ((IIntermediateTransferObject<Identifier>)(object)((IWriteTask)task).OwnedBy).Id);
            if (owner != null)
            {
                return GetOwnerDepth(tasks, owner) + 1;
            }
            return 0;
        }
    }
}

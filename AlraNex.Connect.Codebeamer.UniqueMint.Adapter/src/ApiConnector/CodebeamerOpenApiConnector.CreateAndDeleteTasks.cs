/*
 * Creates and deletes codebeamer tracker items for write tasks that carry an intermediate object.
 * The create path takes the object's properties in the "CB" namespace and maps each one to a
 * tracker field. It builds a TrackerItem from them as custom fields or as standard properties set
 * by reflection, and adds the object's identifier in the 'ea_guid' field. It then posts the item
 * under RootId, records the sync result and the id mapping, and creates an EA link. The delete
 * path resolves the item's codebeamer id and marks the item obsolete instead of removing it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using AlraNex.Connect.Codebeamer.Components.OpenApi;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Api;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using Flurl.Http;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector.Description;
using AlraNex.Connect.Common.ApiConnector.Models;
using MelteBex.UniqueMint.Contracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using AlraNex.Connect.Common.Authentication.Api;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector
{
    /// <summary>
    /// The codebeamer RestApi connector based on the <see cref="ApiConnector{TId, TChoiceOptionReference}"/> class.
    /// </summary>
    public partial class CodebeamerOpenApiConnector : CodebeamerApiConnector
    {
        /// <summary>
        /// Returns the id that codebeamer assigns to the new item, after it has been cached, mapped
        /// in readerData and linked.
        /// </summary>
        protected override async Task<int> ExecuteCreateTaskAsync(IWriteTask task, IReaderData<int> readerData, CancellationToken cancellationToken)
        {
            try
            {
                // The task must be an element write task; any other task type fails this cast, and
                // the outer catch logs and rethrows it.
                var io = ((IElementWriteTask)task).IntermediateObject;

                // Both names default to an empty string. They are passed to the field-permission
                // checks and label the sync results.
                var trackerName = io.GetPropertyValue(FieldNameToId("Categories").ToString(), "CB", string.Empty); // FieldNameToId("Categories")
                var itemName = io.GetPropertyValue(FieldNameToId("Name").ToString(), "CB", string.Empty); // FieldNameToId("Name")

                var item = new TrackerItem();

                // Only named properties in the "CB" namespace are turned into item fields; all
                // others on the object are ignored.
                var properties = io.PropertyBag.Where(p => p.Name.Length > 0 && p.Namespace == "CB");

                foreach (var property in properties)
                {
                    // A null field means the tracker has no field for this property; a missing
                    // "Ordinal" is expected and is skipped without a warning.
                    var field = GetFieldForProperty(property, out int fieldId, out string fieldName);

                    if (field == null)
                    {
                        if (!fieldName.Equals("Ordinal"))
                            _logger.Warn($"Field not found: {property.Name}");
                        continue;
                    }

                    // Item id 0 is passed because the item does not exist yet. When the field is
                    // not writable for this item, the property is dropped silently.
                    if (!WriteTrackerItemField(io.Identifier, 0, itemName, trackerName, fieldId))
                    {
                        continue;
                    }

                    // SetItemField converts the raw string into a write value and reports lookup
                    // misses, unsupported values and custom fields through flags.
                    var itemFieldForWrite = _trackerItemFieldsForWrite.SetItemField(field.Id, property.Value, false);

                    // A lookup miss with an empty value is ignored. A non-empty value records a
                    // Warning result, but the item is still created without that field.
                    if (itemFieldForWrite.ValueNotFoundInLookup)
                    {
                        if(!string.IsNullOrEmpty(property.Value)) 
                        {
                            _logger.Warn($"Option not available. Field: {itemFieldForWrite.FieldName}; Value: {property.Value};");

                            // The tracker name labels the warning; the object's "UmlType" meta tag
                            // is used only when that name is empty.
                            string umlType = trackerName;
                            if (string.IsNullOrEmpty(umlType))
                            {
                                umlType = io.MetaInfo.GetInfoTag("UmlType");
                            }

                            AddSyncResult(new SyncItemResult<int>(0, io.Identifier.Id, itemName, umlType, $"Field '{itemFieldForWrite.FieldName}': Lookup Option '{property.Value}' not available;", SyncOperation.Create, SyncResult.Warning));
                        }
                    } else if (itemFieldForWrite.ValueNotSupported)
                    {
                        _logger.Warn($"Value not supported. Field: {itemFieldForWrite.FieldName}, Value: {property.Value}");
                    }
                    else if (itemFieldForWrite.IsCustomProperty)
                    {
                        _logger.Trace("set custom {0} to custom properties", property);
                        // The custom field list is created on first use, so an item with no custom
                        // fields sends none.
                        if (item.CustomFields == null) item.CustomFields = new List<AbstractFieldValue>();
                        item.CustomFields.Add(itemFieldForWrite.Value as AbstractFieldValue);
                    } else if(!string.IsNullOrEmpty(fieldName)) 
                    {
                        // Name takes the raw property value. The read-only or server-set fields
                        // listed below are never sent, and DescriptionFormat is always Wiki
                        // whatever the incoming value is.
                        switch (fieldName)
                        {
                            case "Name":
                                _logger.Trace("set name");
                                item.Name = property.Value;
                                break;
                            case "Type": case "TypeName": case "AssignedTo": case "ModifiedAt":
                                _logger.Trace("set skipped: {0} -> {1}", fieldName, property.Value);
                                break;
                            case "Id":
                                _logger.Trace("set skipped: {0} -> {1}", fieldName, property.Value);
                                break;
                            case "DescriptionFormat":
                                _logger.Trace("set descriptionFormat");
                                item.DescriptionFormat = DescriptionFormatEnum.Wiki;
                                break;
                            default:
                                try
                                {
                                    // Any other field name must match a public, writable instance
                                    // property of TrackerItem exactly. A null converted value
                                    // leaves it unset, and an exception only logs, so the
                                    // remaining properties still get written.
                                    PropertyInfo propertyInfo = item.GetType().GetProperty(fieldName, BindingFlags.Public | BindingFlags.Instance);
                                    if (propertyInfo != null && propertyInfo.CanWrite)
                                    {
                                        if (itemFieldForWrite.Value != null)
                                        {
                                            _logger.Trace("set {0}({1})", fieldName, fieldId);
                                            propertyInfo.SetValue(item, itemFieldForWrite.Value);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    _logger.Error(ex, "Cannot set field: {fieldName}");
                                }
                                break;
                        }
                    } else
                    {
                        _logger.Warn("no fieldName found for fieldId " + fieldId);
                    }
                }

                // When no DescriptionFormat property came in, Wiki is still forced, but only if
                // the field is writable for this tracker.
                if (item.DescriptionFormat != DescriptionFormatEnum.Wiki)
                {
                    // Check if DescriptionFormat is writeable
                    if (WriteTrackerItemField(io.Identifier, 0, itemName, trackerName, FieldNameToId("DescriptionFormat")))
                        item.DescriptionFormat = DescriptionFormatEnum.Wiki;
                }

                // The object's identifier goes into the 'ea_guid' custom field. If the field is
                // writable but has no field description, creation stops with an exception before
                // anything is posted.
                if (WriteTrackerItemField(io.Identifier, 0, itemName, trackerName, FieldNameToId("ea_guid")))
                {
                    WriteInformation eaGuid = _trackerItemFieldsForWrite.SetItemField(FieldNameToId("ea_guid"), io.Identifier.Id, false);

                    if (eaGuid?.Value is AbstractFieldValue fieldValue)
                    {
                        if (item.CustomFields == null) item.CustomFields = new List<AbstractFieldValue>();
                        item.CustomFields.Add(fieldValue);
                    }
                    else
                    {
                        // Der benötigte Tracker enthält nicht 'ea_guid'
                        throw new InvalidDataException($"Field description of tracker {RootId} does not contain field 'ea_guid'.");
                    }
                }

                // The item is serialized only when trace logging is on, so normal runs skip that
                // cost.
                if(_logger.IsTraceEnabled)
                {                    
                    var itemJson = JsonConvert.SerializeObject(item);
                    _logger.Trace("create new item: " + itemJson);
                }

                // The owner's guid, not the object's own guid, is resolved. Its codebeamer id is
                // passed to the create call only when it is positive and differs from RootId;
                // otherwise the item is created with RootId alone.
                var intermediateObjectDescription = task.IntermediateObjectOwnerGuid.Id;
                var trackerDescription = await GetCbIdAsync(intermediateObjectDescription, readerData).ConfigureAwait(false);
                // A fresh API configuration is fetched from the authentication provider for each
                // create.
                var configuration = await _authenticationProvider.GetOpenApiConfigurationAsync();
                var trackerItemsApi = new TrackerItemApi(configuration);

                int newItemId = 0;
                if (trackerDescription.Item1 > 0 && trackerDescription.Item1 != RootId)
                {
                    item = await ApiCall.ExecuteAsync(async () =>
                        await trackerItemsApi.CreateTrackerItemAsync(RootId, item, trackerDescription.Item1)).ConfigureAwait(false);
                } else {
                    item = await ApiCall.ExecuteAsync(async () =>
                        await trackerItemsApi.CreateTrackerItemAsync(RootId, item)).ConfigureAwait(false);
                }

                // Only after a non-null response is the item cached and its new id mapped to the
                // object's guid, so later tasks can resolve it through readerData.
                if (item != null)
                {
                    var newItem = AddNewItem(item);
                    readerData.MapExternalIdToEaGuid(newItem.Id, task.IntermediateObjectGuid.Id);
                    newItemId = item.Id;
                    AddSyncResult(new SyncItemResult<int>(newItem.Id, io.Identifier.Id, newItem.Name, newItem.ItemType.Name, SyncOperation.Create, SyncResult.Success));
                }

                // The EA link needs a real id, so it is skipped while newItemId is still 0.
                if (newItemId > 0)
                    await CreateEALinkAsync(newItemId, task.IntermediateObjectGuid.Id, cancellationToken).ConfigureAwait(false);

                return item.Id;
            } 
            catch (Exception e)
            {
                // The error is logged here and then rethrown, so the caller still sees the failed
                // task.
                _logger.Error(e, "Create-Exception");
                throw;
            }
        }

        /// <summary>
        /// Deletion resolves the object's own guid to a codebeamer id. A negative result is an
        /// error code: it is logged and the method returns without throwing, so the sync goes on.
        /// Any other id, zero included, is passed on to mark the item obsolete.
        /// </summary>
        protected override async Task ExecuteDeleteTaskAsync(IWriteTask task, IReaderData<int> readerData, CancellationToken cancellationToken)
        {
            try
            {
                var intermediateObjectDescription = task.IntermediateObjectGuid.Id;
                var (itemId, _) = await GetCbIdAsync(intermediateObjectDescription, readerData).ConfigureAwait(false);

                if (itemId < 0)
                {
                    _logger.Error($"Id of the codebeamer item to delete {intermediateObjectDescription} not found (Error code: {itemId}).");
                    return;
                }

                await SetTrackerItemObsoleteAsync(itemId, intermediateObjectDescription, task, readerData).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                // As with create, the failure is logged and rethrown to the caller.
                _logger.Error(e, "Delete-Exception");
                throw;
            }
        }
    }
}

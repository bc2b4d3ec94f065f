/*
 * Provides four private connector helpers: locking a Codebeamer item before an update, finding an
 * item id from its ea_guid custom field, building item types from a tracker's field schema, and
 * attaching loaded items to their parents. Lock failures are not thrown; they are recorded through
 * AddSyncResult as Update errors and make the method return false. The id lookup and the type
 * loading each run under their own async lock and keep shared cached state (_cbIdLookupValues with
 * _cbIdLookupLoaded, and the type dictionaries with _typesLoaded). InitializeChildrensAsync reads
 * _itemsById, so that map must be filled before it runs.
 */
using AlraNex.Connect.Codebeamer.Components.OpenApi;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Model;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RestClient;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector.Models;
using AlraNex.Connect.Common.Authentication.Api;
using AlraNex.Connect.Common.Extensions;
using MelteBex.Components.Codebeamer.OpenApi.ManualConstants;
using MelteBex.UniqueMint.Contracts.Extensions;
using NLog;
using System.Collections.Immutable;
using System.Net;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector;

public partial class CodebeamerOpenApiConnector : CodebeamerApiConnector
{
    #region Connection

    /// <summary>
    /// Returns true when the item is already locked by the configured user or has just been locked.
    /// It returns false after recording an error result when another user holds the lock, when the
    /// lock request reports failure, or when the API answers BadRequest. Any other exception
    /// propagates to the caller.
    /// </summary>
    private async Task<bool> LockItemAsync(int cbId, string eaGuid, string itemName, string trackerName)
    {
        var openApiConfiguration = await _authenticationProvider.GetOpenApiConfigurationAsync(CancellationToken.None);
        var codebeamerRestApiClient = new CodebeamerRestApiClient(_authenticationProvider, 100000, 50);

        try
        {
            var getItemLockInfo = await ApiCall.ExecuteAsync(async () => await codebeamerRestApiClient.GetLockInfoAsync(cbId));

            // A lock whose holder name differs from the configured username counts as foreign and
            // blocks the update. A null holder name also counts as foreign.
            if (getItemLockInfo.exists && openApiConfiguration.Username != getItemLockInfo.lockInfo?.User?.Name)
            {
                _logger.Warn($"Item with id {cbId} (ea_guid: {eaGuid}) is locked by: {getItemLockInfo.lockInfo?.User?.Name}");

                AddSyncResult(new SyncItemResult<int>(cbId, eaGuid, itemName, trackerName, $"Item is locked by '{getItemLockInfo.lockInfo?.User?.Name}', cannot update.", SyncOperation.Update, SyncResult.Error));
                return false;
            }

            // A lock already held by the same user skips this block and reaches return true
            // without locking again.
            if (!getItemLockInfo.exists)
            {
                var lockResponse = await ApiCall.ExecuteAsync(async () => await codebeamerRestApiClient.LockAsync(cbId, LockDuration));
                if (!lockResponse.success)
                {
                    _logger.Warn($"Item with id {cbId} (ea_guid: {eaGuid}) cannot by locked: {lockResponse.systeMessage}");

                    AddSyncResult(new SyncItemResult<int>(cbId, eaGuid, itemName, trackerName, $"Item cannot by locked: {lockResponse.systeMessage}", SyncOperation.Update, SyncResult.Error));
                    return false;
                }
            }
        }
        catch (Exception e) when (IsApiException(e, HttpStatusCode.BadRequest))
        {
            // Item cannot be locked
            _logger.Warn($"LockItemAsync({cbId}) - Item '{itemName}' cannot by locked");
            AddSyncResult(new SyncItemResult<int>(cbId, eaGuid, itemName, trackerName, $"Item '{itemName}' ({cbId}) cannot by locked.", SyncOperation.Update, SyncResult.Error));
            return false;
        }

        return true;
    }

    #endregion

    #region Load

    /// <summary>
    /// Returns the item id for eaGuid within trackerId. It returns -1 when no item matches, or when
    /// loading fails; the failure is logged, not thrown. Cache keys join the guid and the tracker
    /// id with an underscore, so guid "abc" in tracker 42 becomes "abc_42".
    /// </summary>
    private async Task<int> LoadIdForEaGuidAsync(int trackerId, string eaGuid)
    {
        var cbId = -1;

        try
        {
            var trackerKey = trackerId.ToInvariantString();

            using var __ = await _loadlock.LockAsync();

            // A cache miss, even after an earlier load, falls through and rescans the whole
            // tracker. This lets items created since the last scan be found.
            if (_cbIdLookupLoaded && _cbIdLookupValues.TryGetValue(eaGuid + "_" + trackerKey, out var id))
            {
                return id;
            }

            var restClient = new CodebeamerRestApiClient(_authenticationProvider, 100000, 50);
            var resp = await LoadTrackerItemsByTrackerIdAsync(trackerId, null);
            foreach (var item in resp)
            {
                // Only the first text custom field named ea_guid is read. Items with no such
                // field, or with an empty value, are skipped.
                var field = item.CustomFields?.OfType<TextFieldValue>().FirstOrDefault(m => m.Name == "ea_guid");
                if (field is not null && !string.IsNullOrEmpty(field.Value))
                {
                    // SetItem overwrites existing entries, so when a guid appears twice in a
                    // tracker, the last item's id wins. cbId likewise keeps the last match.
                    _cbIdLookupValues = _cbIdLookupValues.SetItem(field.Value + "_" + trackerKey, item.Id);
                    if (eaGuid == field.Value)
                    {
                        cbId = item.Id;
                    }
                }
            }
            // Set only after a full scan. An exception leaves the flag unchanged, but any entries
            // already added stay in the cache.
            _cbIdLookupLoaded = true;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Failed to lookup cbId by eaGuid '{eaGuid}'");
        }

        return cbId;
    }

    #endregion

    #region Types

    /// <summary>
    /// After a successful load, later calls return at once whatever trackerId they pass, so the
    /// schema of the first tracker loaded is used for every type. Exceptions propagate; the finally
    /// block still logs the exit.
    /// </summary>
    private async Task LoadTypesAsync(int trackerId)
    {
        _logger.Info($"LoadTypesAsync() - entering...");

        try
        {
            using var __ = await _loadTypesLock.LockAsync();

            if (_typesLoaded)
            {
                return;
            }

            var schema = await LoadAbstractFieldsByTrackerIdAsync(trackerId).ConfigureAwait(false);
            _fieldsWithTypes = new(schema);
            _trackerItemFieldsForWrite = new(_fieldsWithTypes);
            // Names are compared case-insensitively. Because TryAdd keeps the first entry, a later
            // tracker whose name matches an earlier one, ignoring case, is silently dropped.
            var trackerTypes = ImmutableDictionary.CreateBuilder<string, IItemType<int>>(StringComparer.OrdinalIgnoreCase);
            var typesById = ImmutableDictionary.CreateBuilder<int, IItemType<int>>();

            var trackersByName = await GetTrackerTypesAsync();

            var customItemType = new List<IItemField<int>>();
            // Fields are sorted by name. All tracker types built below share this one list
            // instance.
            foreach (var fn in schema.OrderBy(m => m.Name))
            {
                var item = new ItemField<int>(fn.Id)
                {
                    Name = fn.Name.FromStringPool(),
                    FieldType = MapFieldFromConnector(fn),
                    FieldTypeName = fn.Type.FromStringPool(),
                    // Choice fields look their values up under their own id (GetLookupFieldsWithValuesAsync).
                    LookupTypeId = fn is OptionChoiceField ? fn.Id : default,
                };

                customItemType.Add(item);
            }

            foreach (var tracker in trackersByName)
            {
                CodebeamerItemType type = new CodebeamerItemType(RootId, tracker.Id, customItemType)
                {
                    Name = tracker.Name.FromStringPool()
                };

                trackerTypes.TryAdd(type.Name, type);
                typesById.TryAdd(type.Id, type);
            }

            _itemTypesByName = trackerTypes.ToImmutableDictionary();
            _itemTypesById = typesById.ToImmutableDictionary();
            // Set last, so a failure before this point leaves it false and the next call retries.
            _typesLoaded = true;
        }
        finally
        {
            _logger.Info($"LoadTypesAsync() - exit (loaded: {_typesLoaded})");
        }
    }

    #endregion

    #region Сущности

    /// <summary>
    /// For each tracker item, the parent is chosen in this order: the item named by ParentId, if it
    /// is a tracker item in _itemsById; then rootItem, if the item belongs to RootId; otherwise the
    /// item fetched by its TrackerId. If that fetch returns null, the parent is left unchanged.
    /// </summary>
    private async Task InitializeChildrensAsync(IItem<int> rootItem)
    {
        foreach (var childItem in _itemsById.Values.OfType<CodebeamerTrackerItem>())
        {
            // Поиск родителя
            if (childItem.ParentId is not null
                && _itemsById.TryGetValue(childItem.ParentId.Value, out var parentItem)
                && parentItem is CodebeamerTrackerItem parentTrackerItem)
            {
                childItem.SetParent(parentTrackerItem);
                continue;
            }

            // Перенос в корневой каталог
            if (childItem.TrackerId == RootId)
            {
                childItem.SetParent(rootItem);
                continue;
            }

            // Awaited once for each item whose parent cannot be resolved from the local map.
            var parentTracker = await GetCodebeamerItemByIdAsync(childItem.TrackerId);
            if (parentTracker is not null)
            {
                childItem.SetParent(parentTracker);
            }
        }
    }

    #endregion
}

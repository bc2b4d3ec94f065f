using System.Collections.Immutable;
using System.Net;
using AlraNex.Connect.Codebeamer.Components.OpenApi;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Api;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RestClient;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Extension;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Sorting;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.Credentials;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector.Models;
using AlraNex.Connect.Common.Authentication.Contracts;
using AlraNex.Connect.Common.Connector.Contract;
using AlraNex.Connect.Common.RestApi.ApiCall;
using AlraNex.Connect.Common.Threading;
using MelteBex.Components.Codebeamer.OpenApi.Api.Extension;
using MelteBex.Components.Codebeamer.OpenApi.ManualConstants;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint.Adapters;
using MelteBex.UniqueMint.Contracts;
using Newtonsoft.Json;
using Nito.AsyncEx;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector;

/// <summary>
/// The members the connector's pieces share: its state, constructors and the small helpers they call under these names.
/// </summary>
public partial class CodebeamerOpenApiConnector : CodebeamerApiConnector
{
    /// <summary>
    /// A lock on an item lasts this long; the item is released when the lock expires.
    /// </summary>
    private static readonly TimeSpan LockDuration = TimeSpan.FromMinutes(10);

    private readonly LockProvider<int> _lockProvider = new();
    private readonly AsyncLock _loadTypesLock = new();
    private readonly AsyncLock _loadlock = new();
    private readonly AsyncLock _lookupCacheLock = new();
    private readonly AsyncLock _addUpdateItemLock = new();
    private readonly ParallelOptions _parallelOptions;
    private bool _typesLoaded;
    private bool _cbIdLookupLoaded;
    private bool _hasObsoletedByFields;
    private TrackerFieldsParser _fieldsWithTypes = new();
    private TrackerPermissions? _trackerPermissions;
    private IImmutableDictionary<string, int> _cbIdLookupValues = ImmutableDictionary.Create<string, int>(StringComparer.OrdinalIgnoreCase);
    private IImmutableDictionary<string, int> _findTargetItemValues = ImmutableDictionary.Create<string, int>(StringComparer.OrdinalIgnoreCase);
    private IImmutableDictionary<int, bool> _cbIdExistsCache = ImmutableDictionary.Create<int, bool>();
    private readonly IDictionary<int, HashSet<int>> _trackerWithEA_Guids = new Dictionary<int, HashSet<int>>();
    private string? _rootEaGuid;
    private int _currentProjectId;

    public CodebeamerOpenApiConnector(CodebeamerApiSetting codebeamerSettings, IAuthenticationProvider authProvider,
        IApiCallLimiter? callLimiter = null, IExtendedProgressBarScope? progressBarScope = null, IMessageWriter? messageWriter = null)
        : base(codebeamerSettings, authProvider, null, callLimiter, progressBarScope, messageWriter)
    {
        _parallelOptions = new ParallelOptions { MaxDegreeOfParallelism = Math.Max(1, codebeamerSettings.MaxConcurrentTasks) };
        ApiCall.ConfigureLimiter(codebeamerSettings.RateLimitPerSecond, codebeamerSettings.RateLimitPerMinute);
        _sortAndHierarchyService = new CodebeamerSortAndHierarchyService(this, _authenticationProvider, "Ordinal", progressBarScope);
    }

    /// <summary>
    /// A connector for another tracker below the root connector; it shares the root's call limiter.
    /// </summary>
    private CodebeamerOpenApiConnector(CodebeamerApiSetting codebeamerSettings, IAuthenticationProvider authProvider, IApiConnector<int> rootApiConnector)
        : base(codebeamerSettings, authProvider, rootApiConnector, rootApiConnector.CallLimiter, null, null)
    {
        _parallelOptions = new ParallelOptions { MaxDegreeOfParallelism = Math.Max(1, codebeamerSettings.MaxConcurrentTasks) };
        _sortAndHierarchyService = new CodebeamerSortAndHierarchyService(this, _authenticationProvider, "Ordinal");
    }

    public CodebeamerApiSetting CodebeamerSettings => _cbSettings;

    public int FieldNameToId(string name) => _fieldsWithTypes.FieldNameToId(name);

    /// <summary>
    /// Builds the item from its server answer and caches it; its type is the item type of its type name, else its tracker's.
    /// </summary>
    public IItem<int> AddNewItem(TrackerItem apiItem)
    {
        var item = new CodebeamerTrackerItem(apiItem, this, _itemTypesByName.GetValueOrDefault(apiItem.TypeName ?? "") ?? _trackerItemType);
        using (_addUpdateItemLock.Lock())
        {
            _itemsById = _itemsById.SetItem(item.Id, item);
            _itemsByKey = _itemsByKey.SetItem(item.Key, item);
        }
        return item;
    }

    /// <summary>
    /// The options of each choice field of the tracker, by field id.
    /// </summary>
    public override async Task<IReadOnlyDictionary<int, HashSet<string>>> GetLookupFieldsWithValuesAsync(CancellationToken cancellationToken)
        => (await LoadAbstractFieldsByTrackerIdAsync(RootId).ConfigureAwait(false)).OfType<OptionChoiceField>()
            .ToDictionary(f => f.Id, f => f.Options.Select(o => o.Name).ToHashSet());

    protected override Task<IItemType<int>> CreateItemTypeAsync(int rootId, int itemTypeId, CancellationToken cancellationToken)
        => Task.FromResult<IItemType<int>>(new CodebeamerItemType(rootId, itemTypeId, new List<IItemField<int>>()));

    protected override Task<IApiConnector<int>> GetApiConnectorAsync(int trackerId, CancellationToken cancellationToken)
        => TryGetSubConnector(trackerId);

    protected override Task<bool> CreateEALinkAsync(int itemId, string eaGuid, CancellationToken cancellationToken)
        => AddEALinkToItem(itemId, eaGuid);

    protected override Task<IItem<int>?> LoadItemByKeyAsync(string key, CancellationToken cancellationToken)
    {
        int id = GetIdFromKey(key);
        return id == INVALID_CB_ID ? Task.FromResult<IItem<int>?>(null) : LoadItemByIdAsync(id, cancellationToken);
    }

    /// <summary>
    /// The target is "guid >> project >> tracker" (<see cref="ReferenceTargetExternalGuid"/>): the guid is looked up in the
    /// tracker it names, else in this one; when that finds nothing, the project it names is searched.
    /// </summary>
    public override async Task<int> FindItemExternalIdByGuidAsync(string referenceTargetGuid, CancellationToken cancellationToken, bool throwException = false)
    {
        ReferenceTargetExternalGuid.TryParse(referenceTargetGuid, out var eaGuid, out var projectId, out var location);
        int id = await LoadIdForEaGuidAsync(int.TryParse(location, out var trackerId) ? trackerId : RootId, eaGuid).ConfigureAwait(false);
        if (id == -1 && int.TryParse(projectId, out var project))
            id = (await FindTargetItemIdAsync(project, eaGuid).ConfigureAwait(false)).Id;
        if (id == -1 && throwException)
            throw new ApiConnectorException($"No item of tracker {RootId} has the ea_guid '{referenceTargetGuid}'.");
        return id;
    }

    /// <summary>
    /// References travel as field values of the items (FieldReference_ groups), written with the item updates.
    /// </summary>
    public override Task SyncReferencesAsync(IEnumerable<IWriteTask> tasks, IReaderData<int> readerData, CancellationToken cancellationToken)
        => Task.CompletedTask;

    protected override Task PopulateParentsAsync(IItem<int> rootItem) => InitializeChildrensAsync(rootItem);

    /// <summary>
    /// Sends the changed fields of one item with its field references; fields the tracker lacks or the user may not write are
    /// left out. An item locked by another user is reported, not thrown.
    /// </summary>
    protected override async Task ExecuteUpdateTaskAsync(int id, IPropertyWriteTask updateTask, IReaderData<int> readerData, CancellationToken cancellationToken)
    {
        var body = new UpdateTrackerItemField { FieldValues = new List<AbstractFieldValue>() };
        foreach (var property in updateTask.GetIntermediateProperties().Where(p => p.Namespace == "CB"))
        {
            var field = GetFieldForProperty(property, out var fieldId, out var fieldName);
            if (field == null || !WriteTrackerItemField(updateTask.IntermediateObjectGuid, id, fieldName, RootItem?.Name, fieldId))
                continue;
            if (_trackerItemFieldsForWrite.SetItemField(_itemsById.GetValueOrDefault(id) as CodebeamerTrackerItem, fieldId, property.Value).Value is AbstractFieldValue value)
                body.FieldValues.Add(value);
        }
        await UpdateLinksAsync(readerData, updateTask, body).ConfigureAwait(false);

        if (body.FieldValues.Count == 0)
            return;
        var client = new CodebeamerRestApiClient(_authenticationProvider);
        var name = _itemsById.TryGetValue(id, out var item) ? item.Name : "";
        try
        {
            var (success, message) = await ApiCall.ExecuteAsync(() => client.UpdateFieldValuesAsync(id, body, true, cancellationToken)).ConfigureAwait(false);
            if (!success)
                throw new ApiConnectorException($"Error updating item {id}: {message}");
        }
        catch (Flurl.Http.FlurlHttpException e) when (e.StatusCode == 423) // Locked
        {
            var info = await e.GetResponseJsonAsync<ApiExceptionInfo>().ConfigureAwait(false);
            AddSyncResult(new SyncItemResult<int>(id, updateTask.IntermediateObjectGuid.Id, name, RootItem?.Name, $"Item '{name}' ({id}) cannot be updated: {info?.message}", SyncOperation.Update, SyncResult.IsLocked));
            return;
        }
        AddSyncResult(new SyncItemResult<int>(id, updateTask.IntermediateObjectGuid.Id, name, RootItem?.Name, SyncOperation.Update, SyncResult.Success));
    }

    /// <summary>
    /// The body is only appended to; sending it is left to the caller. If the internal id has
    /// no mapping, the body is left unchanged and only a warning is logged.
    /// </summary>
    public async Task UpdateLinksAsync(IReaderData<int> ideMap, IPropertyWriteTask task, UpdateTrackerItemField body)
    {
        if (!ideMap.InternalToExternalIds.TryGetValue(task.IntermediateObjectGuid.Id, out int num))
            _logger.Warn("UpdateLinksAsync('" + task.IntermediateObjectGuid.Id + "') - cannot get cbId from value 'task.IntermediateObjectGuid.Id'");
        else
        {
            // References of group "TrackerItem" are excluded, and so are groups that are no
            // field reference of a field id (FieldReference_<id>). Grouping by field id means
            // each field gets at most one value in the body.
            var enumerable = task.IntermediateReferences
                                 .Where(x => string.Compare(x.GroupName, "TrackerItem", StringComparison.InvariantCultureIgnoreCase) != 0)
                                 .Select(x => new
                                 {
                                     Reference = x,
                                     Group = new ReferenceGroupName(DataModels.StringConstants.FieldReferencePrefix, x.GroupName)
                                 })
                                 .Where(x => x.Group.IsLinkReference && int.TryParse(x.Group.LinkField, out _))
                                 .GroupBy(x => int.Parse(x.Group.LinkField));
            foreach (var list1 in enumerable)
            {
                int key = list1.Key;
                string type1 = GetFieldReferenceTypeName(key);
                AbstractField field = _fieldsWithTypes.GetField(key);
                if (field == null)
                    _logger.Warn("Field not found: " + type1);
                else
                {
                    // A target that does not resolve is reported and left out, so an empty id list
                    // can still be written.
                    List<AbstractReference> idList = await LoadReferencesFromAssociationIntermediatesAsync(list1.Select(x => x.Reference).ToList(), ideMap, "TrackerItemReference").ConfigureAwait(false);
                    AbstractFieldValue abstractFieldValue = null;
                    // Only choice-type fields produce a value. For any other field type
                    // the group is dropped without a log entry.
                    if (field.Type == "OptionChoiceFieldValue" || field.Type == "ChoiceFieldValue" || field.Type == "TrackerItemChoiceField")
                        abstractFieldValue = new ChoiceFieldValue(idList, key);
                    if (abstractFieldValue != null)
                        body.FieldValues.Add(abstractFieldValue);
                }
            }
        }
    }

    /// <summary>
    /// The group name of the references a field holds, as the read items name them.
    /// </summary>
    private static string GetFieldReferenceTypeName(int fieldId) => $"{DataModels.StringConstants.FieldReferencePrefix}{fieldId}";

    /// <summary>
    /// The field a property names: a numeric name is the field id, another name the field's name.
    /// </summary>
    private AbstractField GetFieldForProperty(IntermediateProperty property, out int fieldId, out string fieldName)
    {
        fieldId = int.TryParse(property.Name, out var id) ? id : FieldNameToId(property.Name);
        var field = _fieldsWithTypes.GetField(fieldId);
        fieldName = TrackerFieldsParser.FieldIdToHardcodedName(fieldId) ?? field?.Name ?? property.Name;
        return field;
    }

    /// <summary>
    /// False, with a sync result, when the tracker's permissions deny the user writing the field; fields without a
    /// permission entry are writable.
    /// </summary>
    private bool WriteTrackerItemField(Identifier identifier, int itemId, string itemName, string trackerName, int fieldId)
    {
        var permission = _trackerPermissions?.Fields?.FirstOrDefault(f => f.FieldId == fieldId)?.Permission;
        if (permission == null || permission.Equals(nameof(TrackerFieldPermission.Write), StringComparison.OrdinalIgnoreCase))
            return true;

        AddSyncResult(new SyncItemResult<int>(itemId, identifier.Id, itemName, trackerName, $"No write permission for field {fieldId}.", SyncOperation.Update, SyncResult.FieldWritePermissions));
        return false;
    }

    private static FieldDataTypes MapFieldFromConnector(AbstractField field) => field.Type switch
    {
        "IntegerField" or "DurationField" => FieldDataTypes.Integer,
        "DecimalField" => FieldDataTypes.Float,
        "BoolField" => FieldDataTypes.Boolean,
        "DateField" => FieldDataTypes.DateTime,
        "WikiTextField" => FieldDataTypes.Text,
        "UrlField" => FieldDataTypes.Url,
        "UserChoiceField" or "MemberField" => FieldDataTypes.User,
        "OptionChoiceField" => FieldDataTypes.Lookup,
        "TrackerItemChoiceField" => FieldDataTypes.Link,
        _ => FieldDataTypes.String,
    };

    /// <summary>
    /// Create tasks grouped by their depth in the ownership tree (owners at 0).
    /// </summary>
    private static Dictionary<int, List<IWriteTask>> GroupsByDepth(IList<IWriteTask> tasks)
    {
        var byGuid = tasks.GroupBy(t => t.IntermediateObjectGuid.Id).ToDictionary(g => g.Key, g => g.First());
        int Depth(IWriteTask task) => task.IntermediateObjectOwnerGuid != null && byGuid.TryGetValue(task.IntermediateObjectOwnerGuid.Id, out var owner) ? Depth(owner) + 1 : 0;
        return tasks.GroupBy(Depth).ToDictionary(g => g.Key, g => g.ToList());
    }

    /// <summary>
    /// Reads the attachment of the diagram image an item's description names, so the reader knows its date.
    /// </summary>
    private async Task EvaluateAttachmentsAsync(IEnumerable<CodebeamerTrackerItem> items)
    {
        foreach (var item in items)
        {
            if (!TryGetDescriptionParsersByExternalId(item.Id, out var parser) || string.IsNullOrEmpty(parser.DiagramGuid))
                continue;
            var api = new TrackerItemsAttachmentApi(await _authenticationProvider.GetOpenApiConfigurationAsync());
            var result = await ApiCall.ExecuteAsync(() => api.GetTrackerItemAttachmentsAsync(item.Id)).ConfigureAwait(false);
            var attachment = result.Attachments?.FirstOrDefault(a => a.Name.StartsWith(parser.DiagramGuid + ".", StringComparison.OrdinalIgnoreCase));
            if (attachment != null)
                parser.CreateUpdateAttachment(parser.DiagramGuid, attachment.ModifiedAt.ToUniversalTime(), attachment.Sha512, parser.DiagramGuid, "", Path.GetExtension(attachment.Name));
        }
    }

    /// <summary>
    /// The ids of relation targets that are not loaded yet.
    /// </summary>
    private Task<HashSet<int>> EvaluateAssociationsAsync(IEnumerable<CodebeamerTrackerItem> items)
        => Task.FromResult(items.SelectMany(i => i.Relations.OfType<CodebeamerItemRelation>())
            .Select(r => r.TargetId).Where(id => !_itemsById.ContainsKey(id)).ToHashSet());

    private ValueTask ResolveRelationAsync(CodebeamerTrackerItem item, CancellationToken cancellationToken)
    {
        item.SetItemIdValues(RootItem, _itemsByKey);
        return default;
    }

    /// <summary>
    /// The item a branched item comes from (its branchedFromId), or -1.
    /// </summary>
    private static int ResolveMasterTrackerItemId(TrackerItem item)
        => item.CustomFields?.OfType<TextFieldValue>().FirstOrDefault(f => f.Name == "branchedFromId") is { } field && int.TryParse(field.Value, out var id) ? id : -1;

    private static bool IsApiException(Exception exception, HttpStatusCode statusCode)
        => exception is ApiException apiException && apiException.ErrorCode == (int)statusCode;

    private bool TryGetApiExceptionInfo(ApiException exception, out ApiExceptionInfo? info)
    {
        try
        {
            info = JsonConvert.DeserializeObject<ApiExceptionInfo>(exception.ErrorContent?.ToString() ?? "");
        }
        catch (JsonException)
        {
            info = null;
        }
        return info != null;
    }

    /// <summary>
    /// Reports a reference whose target is missing (-1) or found more than once (-2).
    /// </summary>
    private void AddUnresolvedReferenceResult(IReaderData<int> readerData, IntermediateReference reference, int target, string information)
    {
        var sourceId = readerData.InternalToExternalIds.TryGetValue(reference.Source.Id, out var id) ? id : -1;
        var message = target == -2
            ? $"Reference to target id '{reference.Target.Id}' cannot be resolved as ea_guid found at least twice ({information})."
            : $"Reference to target id '{reference.Target.Id}' cannot be created because target does not exist ('{reference.GroupName}').";
        AddSyncResult(new SyncItemResult<int>(sourceId, reference.Source.Id, "", "", message, SyncOperation.Create, SyncResult.Error));
    }

    /// <summary>
    /// Only tracker items are marked obsolete: not the tracker and not the Obsolete Items folder itself.
    /// </summary>
    private Task<bool> ShouldBeMarkedObsoleteAsync(int itemId, string itemKey, string name, string typeName)
        => Task.FromResult(itemId != RootId && itemId != _cbSettings.ObsoleteItemsId);

    private async Task<bool> SetTrackerItemName(int itemId, string name)
    {
        var body = new UpdateTrackerItemField { FieldValues = new List<AbstractFieldValue> { new TextFieldValue(OBSOLETE_PREFIX + name, FIELD_ID_OF_NAME) } };
        var (success, message) = await ApiCall.ExecuteAsync(() => new CodebeamerRestApiClient(_authenticationProvider).UpdateFieldValuesAsync(itemId, body, true)).ConfigureAwait(false);
        if (!success)
            _logger.Warn($"SetTrackerItemName({itemId}) - {message}");
        return success;
    }

    private async Task MoveTrackerItemToObsoleteItemsAsync(int itemId, string itemKey)
    {
        var api = new TrackerItemExApi(await _authenticationProvider.GetOpenApiConfigurationAsync());
        await ApiCall.ExecuteAsync(() => api.AddChildToTrackerItemAsync(_cbSettings.ObsoleteItemsId, new TrackerItemRevision { Id = itemId })).ConfigureAwait(false);
    }

    /// <summary>
    /// Writes an item's description (the diagram markup included); a locked item is reported, not thrown.
    /// </summary>
    private async Task UpdateTrackerItemAsync(int itemId, string eaGuid, string itemName, string typeName, string description)
    {
        var value = _trackerItemFieldsForWrite.SetItemField(null, FieldNameToId("Description"), description).Value as AbstractFieldValue;
        if (value == null)
            return;
        var body = new UpdateTrackerItemField { FieldValues = new List<AbstractFieldValue> { value } };
        var (success, message) = await ApiCall.ExecuteAsync(() => new CodebeamerRestApiClient(_authenticationProvider).UpdateFieldValuesAsync(itemId, body, true)).ConfigureAwait(false);
        if (!success)
            AddSyncResult(new SyncItemResult<int>(itemId, eaGuid, itemName, typeName, $"Item '{itemName}' ({itemId}) cannot be updated: {message}", SyncOperation.Update, SyncResult.IsLocked));
    }

    private ValueTask UpdateTrackerItemAsync(CodebeamerTrackerItem item, CancellationToken cancellationToken)
        => new(UpdateTrackerItemAsync(item.Id, item.Identifier?.Id, item.Name, item.ItemType?.Name, item.Description));

    /// <summary>
    /// A diagram is linked to the item that carries its GUID.
    /// </summary>
    private Task<bool> IsDiagramImageLinkedAsync(int itemId, string diagramGuid, string itemName, string typeName)
        => Task.FromResult(_itemsById.TryGetValue(itemId, out var item) && item is CodebeamerTrackerItem trackerItem
            && string.Equals(trackerItem.Identifier?.Id, diagramGuid, StringComparison.OrdinalIgnoreCase));

    private static bool IsDiagramName(IntermediateProperty property) => property.Name == "Name";

    private static bool IsDiagramDescription(IntermediateProperty property) => property.Name == "Description";

    /// <summary>
    /// Reads the item again after its image and description changed, so the cache holds the server's state.
    /// </summary>
    private async Task<bool> SetDiagramPropertyAsync(int itemId, string diagramGuid)
    {
        var trackerItem = await LoadTrackerItemAsync(itemId).ConfigureAwait(false);
        if (trackerItem != null)
            AddNewItem(trackerItem);
        return trackerItem != null;
    }
}

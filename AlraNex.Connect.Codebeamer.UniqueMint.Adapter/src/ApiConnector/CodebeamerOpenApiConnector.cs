/*
 * Reads a codebeamer project through its REST API v3 into the connector's reader data, and writes
 * create, update and delete tasks back to it. Credential checks, project, component, item type and
 * choice field listings each wrap one or two API calls, mostly under a shared lock per call kind.
 * Reading starts in ReadItemsByProjectIdAsync, which builds the tracker's item list in
 * readAndGetItems, loads those items in concurrent chunks and then loads their parents. Writing
 * runs creates one by one, then updates and deletes in parallel. The shared lookup
 * _cbIdLookupValues is an immutable dictionary whose keys have the form prefix + '_' + id; writers
 * rebuild it under _cbIdLookupWriteLock and swap the reference, and readers use whatever snapshot
 * is current.
 */
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Net;
using AlraNex.Connect.Codebeamer.Components.OpenApi;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Api;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RestClient;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Helpers;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using Flurl;
using Flurl.Http;
using Nito.AsyncEx;
using MelteBex.ReqIF2HTML;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.Credentials;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.Metadata.DataModel;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.Reference;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Sorting;
using Writer = AlraNex.Connect.Common.ApiConnector.Writer;
using Authentication = AlraNex.Connect.Common.Authentication;
using MelteBex.UniqueMint;
using AlraNex.Connect.Codebeamer.ImageExtractor;
using AlraNex.Connect.Common.Authentication.Contracts;
using AlraNex.Connect.Common.Authentication.Extensions;
using AlraNex.Connect.Common.Serialization;
using MelteBex.UniqueMint.Adapters;
using MelteBex.UniqueMint.Contracts;
using MelteBex.DataModels.MyUml;
using MelteBex.Components.Codebeamer.OpenApi.ManualConstants;
using MelteBex.UniqueMint.CustomMdt;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Enums;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.DataModel;
using MelteBex.UniqueMint.Adapters.Requirements.DataModel;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Extensions;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.ApiConnector.Authentication;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector.Migration;
using AlraNex.Connect.Common.ApiConnector.Models;
using AlraNex.Connect.Common.Extensions;
using AlraNex.Connect.Common.Threading;
using NLog;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector
{
  public partial class CodebeamerOpenApiConnector : CodebeamerApiConnector
  {
    private const string _userThrottlingCbDocumentation = @"https://help.docs.example/codebeamer/API-Throttling.html#disable-or-configure-the-api-throttling";

    private LockProvider<int> _lockProvider;

    /// <summary>
    /// Monitor for the read-modify-write of _cbIdLookupValues: a builder is taken from the current
    /// snapshot, filled, and written back as a new immutable dictionary, all while this lock is
    /// held.
    /// </summary>
    private readonly object _cbIdLookupWriteLock = new object();
    
    /// <summary>
    /// Kept for BaseUrl, which TryAttachImage needs to build attachment URLs, and exposed through
    /// CodebeamerSettings.
    /// </summary>
    private readonly CodebeamerApiSetting _codebeamerSettings;

    private const int _itemLoadMaxDegreeOfParallelism = 8;
    
    protected bool _typesLoaded;

    protected readonly AsyncLock _loadTypesLock;

    /// <summary>
    /// Passed to SyncModelDataSortAndHierarchyAsync together with the lookup snapshot.
    /// </summary>
    protected readonly AsyncLock _addUpdateItemLock;

    private readonly AsyncLock _setRecursiveWriteLock;

    /// <summary>
    /// Held for the whole parent walk in PopulateParentsAsync, so concurrent chunk reads populate
    /// parents one at a time.
    /// </summary>
    private readonly AsyncLock _setDepthTreeItemReadLock;

    /// <summary>
    /// Its MaxDegreeOfParallelism comes from Settings.MaxConcurrentTasks; ReadItemsByProjectIdAsync
    /// uses it to split work items, and ExecuteUpdateTaskAsync passes it to the sort service lock
    /// check.
    /// </summary>
    private readonly ParallelOptions _parallelItemLoadOptions;

    /// <summary>
    /// Replaced as a whole by LoadTypesAndFieldsAsync once every type's fields are parsed;
    /// HasFieldWriteAccess reads field names from it, so it stays null until item types have been
    /// loaded.
    /// </summary>
    private TrackerFieldsParser _fieldsParser;
    
    private UserPermissionReader _userPermissionReader;

    /// <summary>
    /// Keys such as "Document_45" or "Files_9" map to codebeamer item ids; the comparer ignores
    /// case, so "files_9" finds the same entry.
    /// </summary>
    protected IImmutableDictionary<string, int> _cbIdLookupValues;
    /// <summary>
    /// When this is empty, FindTrackerItemWithMasterTrackerItemId first calls
    /// GetLookupFieldsWithValuesAsync.
    /// </summary>
    protected IImmutableDictionary<string, int> _findTargetItemValues;

    protected IImmutableDictionary<int, bool> _cbIdExistsCache;
    /// <summary>
    /// Maps a tracker id to the ids of its Document-type items; addToDict fills it while locking on
    /// the dictionary itself.
    /// </summary>
    protected IDictionary<int, HashSet<int>> _trackerWithEA_Guids;

    protected string _rootEaGuid;
    /// <summary>
    /// Set in readAndGetItems, either to the tracker id or to an id taken from the master tracker's
    /// name.
    /// </summary>
    protected int _currentProjectId;

    /// <summary>
    /// Set to true in ValidateCredentialsAsync when the logged-in user response carries a non-null
    /// "properties" entry; nothing in this class resets it.
    /// </summary>
    private bool _enabledUsingProperties;

    /// <summary>
    /// Delegates to the private constructor with no inner API connector.
    /// </summary>
    public CodebeamerOpenApiConnector(CodebeamerApiSetting codebeamerSettings,
      IAuthenticationProvider authProvider) : this(codebeamerSettings, authProvider, apiConnector: null)
    {
    }

    private CodebeamerOpenApiConnector(CodebeamerApiSetting codebeamerSettings,
      IAuthenticationProvider authProvider,
      IApiConnector<int> apiConnector) : base(codebeamerSettings, authProvider, apiConnector)
    {
      _lockProvider = new LockProvider<int>();
      _loadTypesLock = new AsyncLock();
      _addUpdateItemLock = new AsyncLock();
      _setRecursiveWriteLock = new AsyncLock();
      _setDepthTreeItemReadLock = new AsyncLock();

      // Caps loops that use these options at the configured number of concurrent tasks.
      _parallelItemLoadOptions = new ParallelOptions()
      {
        MaxDegreeOfParallelism = base.Settings.MaxConcurrentTasks
      };

      // Hands the per-second and per-minute rate limits from the settings to ApiCall before any
      // request is made.
      ApiCall.ConfigureLimiter(
        codebeamerSettings.RateLimitPerSecond,
        codebeamerSettings.RateLimitPerMinute);

      ApiCall.RetryOnException(true);

      _codebeamerSettings = codebeamerSettings;

      // All lookup dictionaries start empty; the two string-keyed ones ignore case.
      _cbIdLookupValues = ImmutableDictionary.Create<string, int>(StringComparer.OrdinalIgnoreCase);
      _findTargetItemValues = ImmutableDictionary.Create<string, int>(StringComparer.OrdinalIgnoreCase);
      _cbIdExistsCache = ImmutableDictionary.Create<int, bool>();
      _trackerWithEA_Guids = new Dictionary<int, HashSet<int>>();

      // The sort and hierarchy service gets this connector, the shared authentication provider and
      // the "Ordinal" setting.
      _sortAndHierarchyService = new CodebeamerSortAndHierarchyService(this, _authenticationProvider, "Ordinal");
      _userPermissionReader = new UserPermissionReader(_authenticationProvider);
    }

    public CodebeamerApiSetting CodebeamerSettings => _codebeamerSettings;

    /// <summary>
    /// Runs the base validation first, then loads the logged-in user with details. Access is
    /// decided from the user's roles; any exception from the user call is logged and reported as
    /// FatalFailure, so a failed request and a missing permission both end in a failure result
    /// rather than a throw.
    /// </summary>
    public override async Task<ValidationResult> ValidateCredentialsAsync(CancellationToken token = default)
    {
      await base.ValidateCredentialsAsync(token);
 
      try
      {
        var response = await new UserApi(_authenticationProvider).LoggedInUserWithDetails().ExecuteAsync(token);

        // The response is read as a string-keyed dictionary to look at its "properties" member.
        if (((IDictionary<string, object>)response)["properties"] != null)
        {
          _enabledUsingProperties = true;
        }

        return new ValidationResult(UserHasAccessToConnector(response.Roles));
      }
      catch (Exception ex)
      {
        _logger.Error(ex);
        return ValidationResult.FatalFailure();
      }
    }

    /// <summary>
    /// Advances progress once per distinct tracker among the prepared tasks, while the reported
    /// total is the number of create and update tasks. Example: tasks in trackers 10, 10 and 11
    /// give two progress steps. The method contains no awaits, so it completes synchronously.
    /// </summary>
    public override async Task CalculateStatisticsForSortingAsync(Writer.PreparedWriteTasks preparedTasks,
      IReaderData<int> readerData)
    {
      int totalChanges = preparedTasks.CreateTasks.Count + preparedTasks.UpdateTasks.Count;

      ReportStatus("Calculating statistics for Sorting and Hierarchy", totalChanges);

      HashSet<int> checkedTrackerIds = new HashSet<int>();
      ImmutableList<IWriteTask> tasks = preparedTasks.AsList();
      
      foreach (var writeTask in tasks)
      {
        // A task whose identifier is not a CodebeamerExternalIdentifier throws
        // InvalidCastException here.
        CodebeamerExternalIdentifier extId = (CodebeamerExternalIdentifier)writeTask.Identifier;
        int trackerId = extId.TrackerId;

        if (checkedTrackerIds.Contains(trackerId))
          continue;

        UpdateProgress(1);

        checkedTrackerIds.Add(trackerId);
      }
    }

    /// <summary>
    /// Creates run one at a time, so each new item's identifier is stored in readerData before the
    /// next create starts; updates and deletes then run in parallel with _parallelWriteOptions. A
    /// FlurlHttpException from a create or update is logged and the task is collected; any other
    /// exception ends the whole sync. Progress advances for every task, failed or not.
    /// </summary>
    public override async Task SyncWriteTasksAsync(Writer.PreparedWriteTasks preparedTasks,
      IReaderData<int> readerData,
      SaveOptions saveOptions, 
      CancellationToken token = default)
    {
      ConcurrentBag<IWriteTask> remainingErrors = new ConcurrentBag<IWriteTask>();

      #region NEW Item Creation Loop
      
      if (preparedTasks.CreateTasks.Count > 0)
      {
        ReportStatus("Start New Item creation");

        foreach (var task in preparedTasks.CreateTasks)
        {
          try
          {
            // The returned id is not needed here because ExecuteCreateTaskAsync stores it in
            // readerData itself.
            await ExecuteCreateTaskAsync(task, readerData);
          }
          catch (FlurlHttpException ex)
          {
            _logger.Error(ex);
            remainingErrors.Add(task);
          }

          UpdateProgress(1);
        }
      }

      #endregion

      #region UPDATE Loop

      const string ActionDescription = "Updating items";

      if (preparedTasks.UpdateTasks.Count > 0)
      {
        ReportStatus(ActionDescription);

        // Update tasks are cast to IPropertyWriteTask and their identifier to
        // CodebeamerExternalIdentifier, whose Id is the target item id.
        await Parallel.ForEachAsync(preparedTasks.UpdateTasks, _parallelWriteOptions, async (task, ct) =>
        {
          try
          {
            await ExecuteUpdateTaskAsync(((CodebeamerExternalIdentifier)task.Identifier).Id, (IPropertyWriteTask)task, readerData);
          }
          catch (FlurlHttpException ex)
          {
            _logger.Error(ex);
            remainingErrors.Add(task);
          }

          UpdateProgress(1);
        });
      }
      
      #endregion

      #region DELETE Loop

      const string reportDeleteActionDescription = "Deleting items";

      if (preparedTasks.DeleteTasks.Count > 0)
      {
        ReportStatus(reportDeleteActionDescription);

        // Delete failures caused by HTTP errors are logged inside ExecuteDeleteTaskAsync, so none
        // of them reach remainingErrors.
        await Parallel.ForEachAsync(preparedTasks.DeleteTasks, _parallelWriteOptions, async (task, ct) =>
        {
          await ExecuteDeleteTaskAsync(task, readerData);

          UpdateProgress(1);
        });
      }

      #endregion

      // Only reports a warning status whose total is the number of collected failed tasks.
      if (!remainingErrors.IsEmpty)
      {
        ReportStatus("Retrying to create, update and delete entities, because a task with dependencies was not finished. Retry: 1",
          totalCountForCurrentAction: remainingErrors.Count,
          isWarning: true);
      }
    }

    public override async Task SyncSortAndHierarchyAsync(SaveOptions saveOptions, CancellationToken token = default)
    {
      // Passes the current lookup snapshot, so entries added later by a read are not seen by this
      // sort pass.
      await SyncModelDataSortAndHierarchyAsync(_cbIdLookupValues, _sortAndHierarchyService, _addUpdateItemLock, saveOptions);
    }

    /// <summary>
    /// References need no separate pass here; the method completes at once.
    /// </summary>
    public override Task SyncReferencesAsync(IEnumerable<IWriteTask> tasks,
      IReaderData<int> readerData,
      SaveOptions saveOptions)
    {
      return Task.CompletedTask;
    }
    
    /// <summary>
    /// Takes the diagram id from the target value of the task's property, which must be a string or
    /// the cast throws. When no image for that id is found in the temp files, the item is reloaded
    /// from the server and fetched again from readerData before the normal property update runs.
    /// </summary>
    public async Task ExecuteDiagramImageUpdateAsync(IWriteTask task, 
      IReaderData<int> readerData)
    {
      var currentTask = (ISetPropertyWriteTask)task;
      var identifier = (CodebeamerExternalIdentifier)task.Identifier;

      var item = readerData.Items.GetItemByIdentifier(identifier)!;
      var diagramValue = item.GetValueFromProperty(currentTask.PropertyName);
      
      var refEaDiagramId = (string)diagramValue.TargetValue;

      byte[] image;

      if (!DiagramExtractor.TryGetDiagramImageFromTempFile(refEaDiagramId, out image))
      {
        await ReadItemByIdAsync(identifier.Id);
        item = readerData.Items.GetItemByIdentifier(identifier)!;
      }

      await ExecuteUpdateTaskAsync(identifier.Id, (IPropertyWriteTask)task, readerData);
    }

    /// <summary>
    /// Uploads to the item's attachments endpoint: by raw file lookup using refEaDiagramId when no
    /// base64 content is given, otherwise by the base64 content under the given name. The item is
    /// reloaded before the status is checked, so it is refreshed even when the upload is rejected.
    /// OK and BadRequest return normally; any other status throws InvalidOperationException.
    /// </summary>
    private async Task TryAttachImage(int itemId, string description, string refEaDiagramId, string base64Diagram, string name)
    {
      string apiUri = Url.Combine(_codebeamerSettings.BaseUrl, $"/api/v3/items/{itemId}/attachments");

      HttpStatusCode response = default;

      if (string.IsNullOrWhiteSpace(base64Diagram))
      {
        response = await PostPutHelper.ProcessFileUploadByByte(this._authenticationProvider, apiUri, description, refEaDiagramId);
      } 
      else
      {
        response = await PostPutHelper.ProcessFileUploadByBase64(this._authenticationProvider, apiUri, name, description, base64Diagram);
      }

      await ReadItemByIdAsync(itemId);

      // BadRequest is accepted because the server rejects some descriptions by validation pattern,
      // as noted below, and that must not abort the update.
      switch (response)
      {
        case HttpStatusCode.OK:
          break;

        // Item Cannot be updated: Validation failed for field Description: The value must match the given pattern.
        case HttpStatusCode.BadRequest:
          break;

        default:
          throw new InvalidOperationException($"Could not upload diagram attachment: {response.ToString()}");
      }
    }

    /// <summary>
    /// Two kinds of create: an entity type without ApiOwnerKey becomes an item in a tracker, one
    /// whose owner key is "branch" becomes a branch item; every other owner key throws
    /// ArgumentOutOfRangeException. In both cases the new id is written back into readerData as the
    /// item's identifier, so later tasks that reference this item can resolve it.
    /// </summary>
    protected override async Task<int> ExecuteCreateTaskAsync(IWriteTask createTask, IReaderData<int> readerData)
    {
      // The parent id comes from the relation parent key and is the fallback tracker when the task
      // has no identifier.
      int parentId = GetIdFromKey(createTask.GetRelationParentKey());
      string entityType = createTask.EntityType.Name;
      
      int id;

      if (string.IsNullOrWhiteSpace(createTask.EntityType.ApiOwnerKey))
      {
        // A null identifier passes the cast, and parentId is used as the tracker instead.
        var extId = (CodebeamerExternalIdentifier) createTask.Identifier;
        int trackerId = extId != null ? extId.TrackerId : parentId;
        // Example: trackerId 0 with entity type "Wiki" targets TrackerGroup.GroupId; trackerId 0
        // with any other type stays 0; a non-zero trackerId is used as is.
        int newId = trackerId == 0 && entityType == CodebeamerTypes.Wiki.ToString() ? (int)TrackerGroup.GroupId : trackerId;

        id = await CreateNewItemInTrackerAsync(createTask, readerData, entityType, newId);
        CacheItemId(id, newId);
        
        // The stored identifier keeps trackerId, not the group id substituted for wiki pages.
        readerData.Items.SetIdentifier(createTask.Identifier, new CodebeamerExternalIdentifier(id, trackerId));

        return id;
      }

      if (createTask.EntityType.ApiOwnerKey == CodebeamerTypes.branch.ToString())
      {
        // Branch items get a plain int identifier without a tracker id.
        id = await CreateNewBranchItemAsync(createTask, readerData);
        readerData.Items.SetIdentifier(createTask.Identifier, CodebeamerIdentifier.FromInt(id));

        return id;
      }

      throw new ArgumentOutOfRangeException(nameof(createTask));
    }

    /// <summary>
    /// Asks the permission reader whether the field is writable in the given status (0 when none is
    /// passed). When it is not, logs an error naming the user and the field and records a
    /// NoPermission result for an Update operation before returning false. The field name comes
    /// from _fieldsParser and is empty in the message when the parser does not know the field id.
    /// </summary>
    private bool HasFieldWriteAccess(Identifier identifier, int itemId, string sourceKey, string entityType, int fieldId, int statusId = 0)
    {
      if (!_userPermissionReader.IsFieldWritable(fieldId, statusId))
      {
        string fieldName = _fieldsParser.GetField(fieldId)?.Name;
        string message = $"User '{_userPermissionReader.CurrentUserName}' does not have write access for field '{fieldName}' ({fieldId}) of tracker item type '{entityType}'";

        _logger.Error(message);

        AddSyncResult(
          new SyncItemResult<int>(0, identifier.Id, sourceKey, entityType, message,
            SyncOperation.Update,
            SyncResult.NoPermission));

        return false;
      }

      return true;
    }

    /// <summary>
    /// Property name aliases from EA_Constants.PropertyNameTable replace the codebeamer member
    /// name. Tracker items are written as master items or, when the sort service does not lock
    /// them, through UpdateCodebeamerTrackerItemAsync; locked tracker items and all other entity
    /// types fall through to generic handling. That handling skips the GUID property of a root
    /// element, uploads file attachments for set properties, and posts item references for enum set
    /// properties.
    /// </summary>
    protected override async Task ExecuteUpdateTaskAsync(int id,
      IPropertyWriteTask task,
      IReaderData<int> readerData)
    {
      var data = readerData.Items.GetItemByIdentifier(task.Identifier)!;
      string propName = task.PropertyName;

      string propCbName = data.GetValueFromProperty(propName).TargetMemberName;

      if (EA_Constants.PropertyNameTable.TryGetValue(propName, out string alias))
        propCbName = alias;

      switch (task.EntityType.Name)
      {
        // The pattern binds the entity type name, not an item.
        case var item when IsTrackerItem(item):
          {
            // Master task items are written whole, regardless of which property the task names.
            if (IsMasterTaskItem(item, data))
            {
              await UpdateMasterTrackerItem(id, readerData, data);
              return;
            }
            
            // The lock check is done for this single id; when the item is locked, control leaves
            // this switch and continues with generic handling.
            if (!await _sortAndHierarchyService.IsLocked(new int[] {id}, _parallelItemLoadOptions))
            {
              // Properties that are configured not to be written end the update without any
              // request.
              if (!ShouldWriteChangesForProperty(propName))
                return;
            
              await UpdateCodebeamerTrackerItemAsync(id, readerData, data, propName, propCbName);

              return;
            }
            break;
          }
      }

      // Skip RootElement
      if (propName == EA_Constants.PropName_GUID && data.ParentKeys.FirstOrDefault()?.Id.IsGuidIdentifier() == true)
        return;

      switch (task)
      {
        case ISetPropertyWriteTask setPropTask:
        {
          var setId = setPropTask.SetValueAsIdentifier;
          IAttachmentReference item = null;

          // The set id must be numeric; int.Parse throws FormatException otherwise. The item is
          // searched across all sets with no tracker id.
          if (setId is not null)
          {
            item = readerData.Items.GetItemByCbIdentifierFromAnySet(new CodebeamerExternalIdentifier(null, int.Parse(setId.Id)));
            
            var referencesSets = readerData.Items.GetSets();

            // A null sets collection means the reference index is unusable, so the update fails
            // rather than continuing without it.
            if (referencesSets is null)
              throw new InvalidOperationException($"Index {setId} not found in references");
          }            

          // No set id or no matching item gives a null resource type, and nothing is written.
          switch (item?.ResourceType)
          {
            case null:
              break;

            // Resource types are compared by name, so only items whose type prints as "Files" are
            // uploaded.
            case var resType when resType.ToString() == CodebeamerTypes.Files.ToString():
              {
                // The property pattern excludes both a null and an empty image array.
                if (item.UploadedImage is { Length: > 0 })
                {
                  var extId = (CodebeamerExternalIdentifier)setPropTask.Identifier;

                  // OriginalFileName is passed both as description and as diagram id; the base64
                  // content decides which upload path TryAttachImage takes.
                  await TryAttachImage(extId.Id, item.OriginalFileName, item.OriginalFileName, item.UploadedImageBase64, item.Name);

                  // After the upload, ids in readerData.Items are converted to Int32, and the task
                  // ends here.
                  TadpoleServices.Utils.Convert.ULongIdsToInt32(readerData.Items);
                  
                  return;
                }
                break;
              }
          }
          break;
        }
        case ISetEnumPropertyWriteTask setEnumPropTask:
        {
          var setEnumSetValues = setEnumPropTask.SetValueAsIdentifier; // EnumValue
          
          // Enum set tasks without a value identifier write nothing.
          if (setEnumSetValues is null) 
            break;

          var enumItems = readerData.Items.GetEnumItemsByIdentifier(setEnumSetValues)!;
          ReferenceArray referenceArray = new ReferenceArray();

          // Each enum item becomes one reference from this item (left) to the enum item's
          // codebeamer id (right). The reference type is set only when the property name has an
          // entry in the property name table.
          foreach (var enumValue in enumItems) 
          { 
            ReferenceEntry referenceEntry = new ReferenceEntry();
            referenceEntry.RefLeft = id;
            referenceEntry.RefRight = ((CodebeamerExternalIdentifier)enumValue.Identifier).Id;

            if (EA_Constants.PropertyNameTable.TryGetValue(setEnumPropTask.PropertyName!, out var referenceType))
              referenceEntry.ReferenceType = referenceType;

            referenceArray.Add(referenceEntry);
          }

          try
          {
            // All references of the property are sent in one request.
            var result = await new ItemReferenceServiceApi(_authenticationProvider)
                .AddItemReferenceServiceApiV3()
                .WithItemId(id)
                .UsingBody(referenceArray)
                .ExecuteAsync()!;
          }
          catch (FlurlHttpException)
          {
            // An HTTP failure of this request ends the update without being rethrown or recorded.
            return;
          }
          
          break;
        }
      }
    }

    /// <summary>
    /// Maps the entity type name to a CodebeamerTypes member and then to the delete request kind; a
    /// name that is not a member makes Enum.Parse throw ArgumentException. HTTP failures of the
    /// delete are logged and not rethrown.
    /// </summary>
    protected override async Task ExecuteDeleteTaskAsync(IWriteTask deleteTask, IReaderData<int> readerData)
    {
      var item = readerData.Items.GetItemByIdentifier(deleteTask.Identifier)!;
      int id = ((CodebeamerExternalIdentifier) item.Identifier).Id;
      string kind = CodebeamerCrudRequestService
        .GetDeleteRequestMap()[(CodebeamerTypes)Enum.Parse(typeof(CodebeamerTypes), deleteTask.EntityType.Name)];
      
      try
      {
        await CodebeamerCrudRequestService.DeleteByIdAsync(id, kind);
      }
      catch (FlurlHttpException e)
      {
        this._logger.Error(e);
      }
    }
    
    /// <summary>
    /// Loads project tree
    /// </summary>
    public override async Task<IProject<int>[]> GetProjectsAsync()
    {
      // Runs under _loadProjectsLock; each tracker tree node becomes a CodebeamerProject whose
      // category name is null when the node has none and whose IsTracker flag is set when the node
      // carries a tracker.
      CodebeamerProject[] projs = await _loadProjectsLock.LockAsync(async () =>
      {
        return (await new ViewApi(_authenticationProvider)
          .LoadTrackerTreeApiV3()
          .ExecuteAsync())
          .Select(proj => new
            CodebeamerProject(
              proj.Id,
              proj.ApiUrl,
              proj.Name,
              proj.Description,
              proj.Category?.Name)
           { IsTracker = proj.Tracker is not null })
          .ToArray();
      });

      return projs;
    }
    
    /// <summary>
    /// Load components for a project
    /// </summary>
    public override async Task<IProjectComponent<int>[]> GetProjectComponentsAsync(int projectId)
    {
      // Uses the same lock as project loading; components get no parent, hence the null argument.
      var components = await _loadProjectsLock.LockAsync(async () =>
      {
        return (await new ProjectApi(_authenticationProvider)
          .GetComponentsInProjectApiV3()
          .WithProjectId(projectId)
          .ExecuteAsync())
          .Select(comp => new CodebeamerProjectComponent(comp.Id, comp.Name, comp.Description, null))
          .ToArray();
      });

      return components;
    }

    /// <summary>
    /// Returns a collection grouped by Type Name, the value is a collection of Fields that items of this type could have.
    /// </summary>
    public override async Task<IReadOnlyDictionary<string, IItemType<int>>> GetItemTypesAsync()
    {
      // Types are keyed by name, so a later type with the same name replaces an earlier one.
      var modelData = await _loadItemTypeLock.LockAsync(async () =>
      {
        var list = await LoadTypesAndFieldsAsync();
        
        var result = new Dictionary<string, IItemType<int>>();

        foreach (var trackerTypeReference in list)
        {
          // The id used here is the one LoadTypesAndFieldsAsync copied from the first field's
          // tracker; a type with a null Id throws here.
          int trackerTypeId = trackerTypeReference.Id!.Value;
          
          result[trackerTypeReference.Name] =
            new CodebeamerItemType(trackerTypeId, trackerTypeReference.Name);
        }

        // Review is always added with id -1 and replaces any server type of that name.
        result[CodebeamerTypes.Review.ToString()] = new CodebeamerItemType(-1, CodebeamerTypes.Review.ToString());

        return result;
      });

      return modelData;
    }

    /// <summary>
    /// Returns the allowed values of each choice field, keyed by field name.
    /// </summary>
    public override async Task<IReadOnlyDictionary<string, HashSet<string>>> GetLookupFieldsWithValuesAsync()
    {
      // Wiki trackers are left out because they have no choice fields to collect.
      var trackers = (await _loadTrackersLock.LockAsync(async () =>
        await new TrackerApi(_authenticationProvider).ListTrackersApiV3().ExecuteAsync()))
        .Where(trk=>trk.Type.Name != CodebeamerTypes.Wiki.ToString());
      
      var temp = new Dictionary<string, HashSet<string>>();
      // Field lists for all trackers are requested at once; the list keeps the tracker order, so
      // results are merged in that order after Task.WhenAll.
      var value = trackers.Select(tracker => CodebeamerApiClientV3.GetFieldsForTrackerAsync(tracker.Id))
        .ToImmutableList();

      await Task.WhenAll(value);
      foreach (var trackerFields in value)
      {
        var fieldsJarray = trackerFields.Result;

        // A tracker whose field request returned null contributes nothing.
        if (fieldsJarray == null)
          continue;
        
        foreach (var field in fieldsJarray)
        {
          switch (field.Type.Name)
          {
            // Only choice fields matter; the switch on the type name only carries this pattern
            // guard.
            case var _ when field is ChoiceFieldReference choiceField:
            {
              var allowedValues = choiceField.AllowedValues
                  .Select(av => av.Label).ToImmutableHashSet();

              // The first set seen for a name is stored even when empty; a later set replaces it
              // only when it is non-empty and larger. Example: "Priority" with {High, Low} in
              // tracker A and {High, Medium, Low} in tracker B ends as B's three labels; equal
              // sizes keep the earlier one.
              if (!temp.ContainsKey(field.Name) || (!allowedValues.IsEmpty && allowedValues.Count > temp[field.Name].Count))
              {
                temp[field.Name] = new HashSet<string>(allowedValues);
              } 
              break;
            }
          }
        }
      }
      
      return temp;
    }

    /// <summary>
    /// The overridden method to process the reading of all data,
    /// as well as to give the corresponding Type information to the ReaderTask items in the order of their Ordinal in codebeamer,
    /// thereby sorting all items properly.
    /// </summary>
    protected override async Task ReadItemsByProjectIdAsync(int trackerId,
      int? baselineId,
      int? streamId, 
      string rootEaGuid, 
      ConnectorProgress progress,
      CancellationToken token = default)
    {
      // Builds the item list for the tracker, loads those items in concurrent chunks together with
      // their children, then loads the parents of every child id in batches of
      // BatchOperationsLimit. When the lookup is still empty, GetLookupFieldsWithValuesAsync is
      // awaited first.
      if (_cbIdLookupValues is null
          || _cbIdLookupValues.Count == 0)
        await GetLookupFieldsWithValuesAsync();
      
      // Stored for later steps of this read.
      _rootEaGuid = rootEaGuid;

      // if trackerId is not in the root element of the source model(i.e. the tracker is not in a workset), then we skip it and return
      if (streamId is null && progress.TryGetWorkitemByExternalId(trackerId, out var workitem)
        && !(bool)workitem.Properties[CodebeamerConstants.WorksetTracker.Name])
      {
        // Without a stream, a tracker whose work item is marked as outside the workset is skipped
        // with a warning.
        _logger.Warn($"Tracker with id {trackerId} is not the part of the Workset, CodebeamerOpenApiConnector will skip it");
        return;
      }
      
      // calculates stats to report progress 
      var workItems = readAndGetItems(progress);

      // The work items are split by ToChunks using MaxDegreeOfParallelism, and every chunk runs
      // readItemsAndGetChildrenIdHashSet at the same time; each chunk returns the child ids it
      // found.
      var childrenIdHashsets = await Task.WhenAll(
            TadpoleServices.Utils.Convert.ToChunks(workItems, _parallelItemLoadOptions.MaxDegreeOfParallelism)
              .Select(l => readItemsAndGetChildrenIdHashSet(l)));

      // All child id sets are flattened and rechunked by BatchOperationsLimit for the parent
      // loading step.
      var newTaskIds = TadpoleServices.Utils.Convert.ToChunks(childrenIdHashsets.SelectMany(i => i).ToImmutableList(),
        CodebeamerConstants.BatchOperationsLimit).ToImmutableList();

      // trackerId is passed as the parent id of every chunk.
      await Task.WhenAll(newTaskIds.Select(l => readTaskAndGetParentIdHashSetAsync(trackerId, baselineId, l)));

      #region Local function: readAndGetItems

      // Runs synchronously. The tracker is loaded on a fresh read (no formal objects counted yet)
      // or when it is a known, not yet downloaded work item that is not a package; in that case
      // its items, wiki attachments, lookup entries, _cbId properties and document sets are built.
      // Otherwise the factory/package branch builds root items from the progress work items.
      IEnumerable<CodebeamerTrackerItem> readAndGetItems(ConnectorProgress progress)
      {
        ImmutableList<CodebeamerTrackerItem> result = ImmutableList.Empty<CodebeamerTrackerItem> ();

        CodebeamerTracker cbTracker = null;

        int? cbProjectId = trackerId;

        if (progress.TotalCountFormalObjects == 0)
        {
            cbTracker = _readTrackerLock.Lock(() => LoadTrackerById(trackerId));
        }
        else if (progress.TryGetWorkitemByExternalId(trackerId, out var trackerWorkitem) 
          && trackerWorkitem.Type.Name != KnownTypeNames.Package 
          && !progress.IsDownloaded)
        {
          cbTracker = _readTrackerLock.Lock(() => LoadTrackerById(trackerId));
        }

        if (cbTracker is not null)
        {
          // LoadTrackerById falls back to a project when the id is not a tracker, so this yields
          // the owning project wrapped as a tracker.
          var cbProject  = _readTrackerLock.Lock(() => LoadTrackerById(cbTracker.Project.Id));
          
          // For some Trackers on root level, CB returns a MasterTracker instead of Project
          if(cbProject.MasterTracker is null)
          {
            // Without a master tracker, cbProjectId still holds trackerId, so the tracker id
            // serves as project id.
            _currentProjectId = cbProjectId.Value;
          }          
          else
          {
            _currentProjectId = TadpoleServices.Utils.Convert.TryExtractProjectIdFromMasterTrackerName(cbProject.MasterTracker.Name);
          }

          var groupId = cbTracker.Project.Id;

          // One exclusive lock for the shared lookup: the builder is taken from _cbIdLookupValues and
          // written back at the end of this block, and no two trackers may
          // run that read-modify-write at the same time, or one set of keys would be lost.
          lock (_cbIdLookupWriteLock)
          {
            var cbIdLookup = _cbIdLookupValues.ToBuilder();

            // Trackers whose name contains "Wiki" go through the wiki attachment path instead.
            if (!cbTracker.Name.Contains(CodebeamerTypes.Wiki.ToString()))
            {
              #region Wikipages are processed separately from other tracker items.

              var cbItems = _readTrackerItemsByTrackerIdLock.Lock(() => LoadTrackerItemsByTrackerId(trackerId));

              if (cbItems is not null)
              {
                _logger.Debug($"tracker id: {trackerId} item length CbItems: {cbItems.Count}");

                int ordinal = 0;
                int? relatedModelId = null;

                foreach (var lWikiPageTrackerItem in cbItems)
                {
                  // Every loaded item gets its type relation entry, whatever happens to it below.
                  SetUpTypeRelationMap(trackerId, lWikiPageTrackerItem);

                  // On a fresh read every item is kept and mapped into the tree, and reference
                  // handling is skipped.
                  if (progress.TotalCountFormalObjects == 0)
                  {
                    TrySetupCbIdPerEaTree(trackerId, lWikiPageTrackerItem);
                    result = result.Add(lWikiPageTrackerItem);

                    continue;
                  }

                  var exI = new CodebeamerExternalIdentifier(lWikiPageTrackerItem.ItemId, trackerId);

                  // Items of the package tracker are not added to the result; they only mark the
                  // root model when the first tracker in progress has this id and no revision, and
                  // that item id is then passed to later TrySetCurrentWorkitem calls.
                  if (trackerId == CodebeamerConstants.PackageTrackerId)
                  {
                    // We have now the root package model
                    if ((trackerId, null) == (progress.Trackers.FirstOrDefault()?.ItemId, progress.Trackers.FirstOrDefault()?.WorkItemRevision))
                      relatedModelId = lWikiPageTrackerItem.ItemId;
                  }
                  else if (progress.TrySetCurrentWorkitem(exI, relatedModelId))
                  {
                    // Already downloaded items are mapped into the tree; without a digital twin
                    // URL their references are skipped, and so are the ordinal and progress steps.
                    if (progress.IsDownloaded)
                    {
                      TrySetupCbIdPerEaTree(trackerId, lWikiPageTrackerItem);
                      result = result.Add(lWikiPageTrackerItem);

                      if (string.IsNullOrWhiteSpace(progress.CodebeamerDigitalTwinUrl))
                        continue;
                    }
                    else
                      result = result.Add(lWikiPageTrackerItem);
                  }
                  else // data is finished downloaded, but still the same tracker gets processed
                  {
                    TrySetupCbIdPerEaTree(trackerId, lWikiPageTrackerItem);
                    result = result.Add(lWikiPageTrackerItem);
                  }

                  // Each referenced item maps to the referencing one. Example: item 120
                  // referencing 45 sets "Document_45" to 120; a later item referencing 45
                  // overwrites it.
                  foreach (var item in lWikiPageTrackerItem.ItemReferencesFieldReference)
                  {
                    string type = CodebeamerTypes.Document.ToString();

                    // References are only registered with progress while data is still being
                    // downloaded.
                    if (progress.IsDownloaded == false)
                      progress.TrySetCurrentWorkitem(item.Id, type);

                    cbIdLookup[type + '_' + item.Id] = lWikiPageTrackerItem.ItemId;
                  }

                  ordinal++;

                  // One progress step per item that reaches the end of the loop.
                  UpdateProgress(1);
                }
              }

              #endregion
            }
            else
            {
              #region Special Handling to process Wikipages 

              // retrieve all wikipage attachments by wikipage id
              int wikiPageId = CodebeamerTypes.Wiki.ToString() == cbTracker.Name
                ? (int)TrackerGroup.GroupId : trackerId;

              // All attachments are loaded by blocking on the async call inside the lock, then
              // only those whose context is this wiki page are kept.
              var cbAttachment = _readProjectsLock.Lock(() => LoadCodebeamerAttachmentsByIdAsync().GetAwaiter().GetResult().Where(item => item.Context.Id == wikiPageId));

              if (cbAttachment is not null)
              {
                // Builds the Content value as tracker id and attachment image id joined by '_'.
                // Example: wikiPageId 7 and image id 300 give "7_300"; no image id gives an empty
                // string, and entries with empty values are dropped when the fields are built.
                string GetId(long? id, int trId)
                {
                  if (id is not null)
                    return $"{trId}_{id}";

                  return "";
                }
                  
                // converts CodebeamerAttachment -> CodebeamerAbstractField
                var abstractFields = cbAttachment.SelectMany(i => new[]
                {
                  new CodebeamerAbstractField(float.Parse(i.Ordinal), i.Id, CodebeamerTypes.Files.ToString(), CodebeamerTypes.Wiki.ToString(), wikiPageId, i.ContentType, ""),
                  new CodebeamerAbstractField(0, i.Id, CodebeamerTypes.Files.ToString(), CodebeamerTypes.Wiki.ToString(), wikiPageId, i.Name, "Name"),
                  new CodebeamerAbstractField(0, i.Id, CodebeamerTypes.Files.ToString(), CodebeamerTypes.Wiki.ToString(), wikiPageId, i.Version, "Version"),
                  new CodebeamerAbstractField(0, i.Id, CodebeamerTypes.Files.ToString(), CodebeamerTypes.Wiki.ToString(), wikiPageId, i.UserNote, "UserNote"),
                  new CodebeamerAbstractField(0, i.Id, CodebeamerTypes.Files.ToString(), CodebeamerTypes.Wiki.ToString(), wikiPageId, GetId(i.UploadedImage?.Id, wikiPageId), "Content")
                }.Where(i => !string.IsNullOrWhiteSpace(i.Value))).ToList();

                // adding the additional entry of the wiki page, which CB (not API) doesn't return here(like document type and relation)
                foreach (int i in new[] { wikiPageId })
                {
                  // The wiki page itself gets a relation entry with no item, because attachments
                  // alone do not describe the page.
                  SetUpTypeRelationMap(trackerId, null, i);

                  // Adds a Name field for the page so it appears as an item of type Wiki.
                  abstractFields.Add(new CodebeamerAbstractField(0, i, CodebeamerTypes.Wiki.ToString(), CodebeamerTypes.Wiki.ToString(), wikiPageId, CodebeamerTypes.Wiki.ToString(), "Name"));
                }

                // On a fresh read the fields become tracker items under trackerId and the method
                // returns at once; nothing has been added to the builder yet, so no lookup entries
                // are lost, while the _cbId and document set steps below are skipped.
                if (progress.TotalCountFormalObjects == 0)
                {
                  foreach (var i in TadpoleServices.Utils.Convert.CodebeamerTrackerItemFromCodebeamerAbstractField(trackerId, abstractFields))
                  {
                    TrySetupCbIdPerEaTree(trackerId, i);
                    result = result.Add(i);
                  }
                  
                  return result;
                }

                // Marks whether the work item path already added the fields, so they are not added
                // twice at the end.
                bool processedItems = false;
                var exI = new CodebeamerExternalIdentifier(wikiPageId, wikiPageId);

                // Outside the fresh read, the fields are converted with wikiPageId as their
                // tracker id.
                if (progress.TrySetCurrentWorkitem(exI, trackerId))
                {
                  if (progress.IsDownloaded)
                  {
                    foreach (var i in TadpoleServices.Utils.Convert.CodebeamerTrackerItemFromCodebeamerAbstractField(wikiPageId, abstractFields))
                    {
                      TrySetupCbIdPerEaTree(trackerId, i);
                      result = result.Add(i);
                    }

                  }
                  else
                    result = result.AddRange(TadpoleServices.Utils.Convert.CodebeamerTrackerItemFromCodebeamerAbstractField(wikiPageId, abstractFields));

                  processedItems = true;
                }

                // Each Content value is split on '_': the first part is the tracker for progress,
                // the last part is the image id stored under "Files_" plus the entry's Ordinal.
                // Example: "7_300" gives tracker 7 and stores 300.
                foreach (var item in abstractFields.Where(i => i.Name.ToString() == "Content"))
                {
                  int lTrackerId = int.Parse(item.Value.Split("_").FirstOrDefault());

                  if (!progress.IsDownloaded)
                    progress.TrySetCurrentWorkitem(item.Ordinal, lTrackerId);

                  cbIdLookup[CodebeamerTypes.Files.ToString() + '_' + item.Ordinal] = int.Parse(item.Value.Split("_").LastOrDefault());
                }
                
                // When no work item matched, the fields are still added and mapped into the tree.
                if (!processedItems)
                {
                  foreach (var i in TadpoleServices.Utils.Convert.CodebeamerTrackerItemFromCodebeamerAbstractField(wikiPageId, abstractFields))
                  {
                    TrySetupCbIdPerEaTree(trackerId, i);
                    result = result.Add(i);
                  }
                }
                
                // Progress advances once per attachment field, including the synthetic page entry.
                UpdateProgress(abstractFields.Count);
              }

              #endregion
            }

            // The new snapshot replaces the shared reference while the lock is still held.
            _cbIdLookupValues = cbIdLookup.ToImmutable();
          }

          // setting up rest of the _cbIds custom properties for each Tracker
          if (_cbIdLookupValues.ContainsKey(EA_Constants.ReferenceTypeTable["MasterTrackerItemReference"]) == false)
          {
            _ = GetLookupFieldsWithValuesAsync().Result;
          }

          // Items typed as this tracker get a "_cbId" property: the value stored under the master
          // tracker reference prefix plus the item id, or -1 when there is none.
          foreach (var item in result.Where(type => type.Type == cbTracker.Name))
          {
            if (!_cbIdLookupValues.TryGetValue(EA_Constants.ReferenceTypeTable["MasterTrackerItemReference"] + '_' + item.ItemId, out var _cbId))
            {
              _cbId = -1;
            }

            // when it is no a tracker item, then the assigned list of items belongs to the next tracker, untill none is left
            item.Properties.Add("_cbId", _cbId);
          }

          // Hidden projects are left out; for visible ones, the Document-type items of this
          // tracker are merged into _trackerWithEA_Guids, blocking until addToDict finishes.
          if (!(bool)cbTracker.Project.Hidden)
          {
            // Tracker and its items are being added to the _trackerWithEA_Guids dictionary to searching later by trackerId or workItemId from collection.
            UpdateProgress(result.Count, isWarning: true);
            var relatedItemsInTracker = result.Where(item => item.TrackerId == trackerId).Where(i => i.WorkItemType == CodebeamerTypes.Document.GetMapType()).Select(i => i.ItemId).ToHashSet();

            if (relatedItemsInTracker.Count > 0)
              addToDict(trackerId, relatedItemsInTracker).GetAwaiter().GetResult();
          }
        }
        else
        {
          #region this else block deals with Factory -> Package tracker AND targeted tracker items

          // With no tracker loaded, tracker 0 is read and root items are built from the progress
          // work items that carry this tracker id.
          var cbTrackerA = _readTrackerLockB.Lock(() => LoadTrackerById(0));

          if (cbTrackerA is not null)
          {
            int ordinal = 0;

            foreach (var item in progress.WorkItems)
            {
              if (item.ItemId == trackerId)
              {
                string itemType = CodebeamerTypes.Document.ToString();
                int orgTrackerId = 0;

                // A work item whose _cbTrackerId equals its own id is a Document with tracker 0;
                // otherwise it is of unknown type in the tracker named by _cbTrackerId and is
                // registered by its external identifier.
                if (item.Properties["_cbTrackerId"].ToString() == item.ItemId.ToString())
                {                
                  progress.TrySetCurrentWorkitem(orgTrackerId, itemType);
                }
                else
                {
                  orgTrackerId = (int)item.Properties["_cbTrackerId"];
                  itemType = CodebeamerTypes.Unknown.ToString();

                  progress.TrySetCurrentWorkitem(new  CodebeamerExternalIdentifier(item.ItemId, orgTrackerId));
                }

                result = result.Add(new CodebeamerTrackerItemForRoot(orgTrackerId, item.WorkItemOrdinal, item.ItemId,
                  item.Name, itemType, 0, null, null));
                ordinal++;
              }

              // Progress advances for every work item, matching or not.
              UpdateProgress(1);
            }

            var groupId = cbTrackerA.Project.Id;

            lock (_cbIdLookupWriteLock)
            {
              var cbIdLookup = _cbIdLookupValues.ToBuilder();

              // For Document root items, the name with CB_TrackerSubText removed must parse as an
              // int; it is stored under the master tracker reference prefix plus the item id.
              // Example: a name that leaves "12" maps that key to 12.
              foreach (var i in result.Where(i => i.Type == CodebeamerTypes.Document.ToString()))
              {
                string attribute = i.Properties["Name"].ToString();
                attribute = attribute?.Replace(EA_Constants.CB_TrackerSubText, "");

                cbIdLookup[EA_Constants.ReferenceTypeTable["MasterTrackerItemReference"] + '_' + i.ItemId] = int.Parse(attribute);
              }
              _cbIdLookupValues = cbIdLookup.ToImmutable();
            }
          }

          #endregion
        }

        return result;
      }

      #endregion

      #region Local function: readItemsAndGetChildrenIdHashSet

      // Resolves the chunk's existing codebeamer ids, loads them in batches of
      // BatchOperationsLimit concurrently, and merges all returned child ids in a single
      // continuation, so the plain HashSet is never written from two threads. Afterwards ids in
      // the progress data are converted and parents are populated from the root item.
      async Task<HashSet<int>> readItemsAndGetChildrenIdHashSet(List<CodebeamerTrackerItem> trackerItemsChunk)
      {
        var cbIds = await _fillExistingCbIds(trackerItemsChunk);

        var childIds = new HashSet<int>();

        var newItemTasks = TadpoleServices.Utils.Convert.ToChunks(cbIds, CodebeamerConstants.BatchOperationsLimit)
          .Select(l => LoadItemAsync(l));

        var newTask = Task.WhenAll(newItemTasks).ContinueWith(t =>
        {
          foreach (var task in t.Result)
            childIds.AddRange(task);
        });

        // ContinueWith with an async delegate yields a nested task; Unwrap makes the await also
        // wait for PopulateParentsAsync to finish.
        await newTask.ContinueWith(async t =>
        {
          TadpoleServices.Utils.Convert.ULongIdsToInt32(progress.ItemData);
          await this.PopulateParentsAsync(progress.RootItem);
        }).Unwrap();

        return childIds;
      }

      #endregion

      #region Local function: readTaskAndGetParentIdHashSetAsync

      // Each id is loaded without throwing on failure; for items that exist and are not folders,
      // their parents are requested. All loads of the chunk start together because the Select is
      // materialised with ToList.
      async Task readTaskAndGetParentIdHashSetAsync(int? parentId, int? baselineId, List<int> idsChunk)
      {
        var parentIdHashSet = new HashSet<int>();

        var newTaskTasks = idsChunk.Select(async Id => 
        {          
          var item = await LoadItemByIdAsync(Id, false);

          if (item is not null && (item?.IsFolder ?? false) == false)
          {
            return await CodebeamerRepositoryProvider.GetItemsApi().ParentsApiV3().ExecuteAsync(item.Id);
          }

          return null;

        }).ToList();

        var newTask = Task.WhenAll(newTaskTasks).ContinueWith(t =>
        {
          // Missing and folder items produced null and are skipped; ids in the remaining parent
          // references are converted to Int32.
          foreach (var references in t.Result.Where(i => i != null))
            TadpoleServices.Utils.Convert.ULongIdsToInt32(references);
        });

        await newTask;
      }

      #endregion

      #region Local function: addToDict

      // An existing set absorbs the new ids; for a new tracker the passed set instance itself is
      // stored, so later merges modify that instance.
      async Task addToDict(int trackerId, HashSet<int> relatedItemsInTracker)
      {
        lock (_trackerWithEA_Guids)
        if (_trackerWithEA_Guids.ContainsKey(trackerId))
        {
          foreach (var item in relatedItemsInTracker)
          {
            _trackerWithEA_Guids[trackerId].Add(item);
          }
        }
        else
        {
            _trackerWithEA_Guids.Add(trackerId, relatedItemsInTracker);
        }
      }

      #endregion
    }

    /// <summary>
    /// Holds the async lock for the whole walk; the recursion goes through the private method so it
    /// does not take the lock again.
    /// </summary>
    protected override async Task PopulateParentsAsync(IItem<int> rootItem)
    {
      using (await _setDepthTreeItemReadLock.LockAsync())
        await PopulateParentsLockedAsync(rootItem);
    }

    /// <summary>
    /// Only tracker items with more than one parent key are walked. For each parent key, cached
    /// items that involve it are walked recursively; otherwise the parent is read, walked first,
    /// and each of its own parent keys is resolved to an item that is added to this item's
    /// ItemReferencesFieldReference.
    /// </summary>
    private async Task PopulateParentsLockedAsync(IItem<int> rootItem)
    {
      {
        if (!(rootItem is CodebeamerTrackerItem trackerItem) || trackerItem.ParentKeys.Count() <= 1)
          return;

        foreach (var parentId in trackerItem.ParentKeys)
        {
          // When the cache yields no list, the parent is read from the server instead.
          var ownerItems = _trackerItemsCache.Items.InvolvedIn(parentId).AsList();

          if (ownerItems is not null)
          {
            // Recursion goes through PopulateParentsLockedAsync while this call still holds
            // _setDepthTreeItemReadLock, so the nested call does not take the lock again.
            foreach (var parentItem in ownerItems)
              await PopulateParentsLockedAsync(parentItem);
          }
          else
          {
            // The review service is tried first; LoadItemByIdAsync is the fallback, and a parent
            // found by neither is skipped.
            CodebeamerTrackerItem parent = await ReviewServices.ReadTrackerItem(parentId, this._authenticationProvider);
            if (parent == null)
              parent = await LoadItemByIdAsync(parentId.Id) as CodebeamerTrackerItem;
            if (parent == null)
              continue;

            await PopulateParentsLockedAsync(parent);
            
            parent.ParentKeys.Item.ForEach(i => {
              var item = _trackerItemsCache.Items.GetItemByCbIdentifierFromAnySet(i)!;
              if (item is CodebeamerTrackerItem childItem)
                trackerItem.ItemReferencesFieldReference.Add(childItem);
              else
              {
                // Read synchronously because List.ForEach takes a non-async delegate; an item that
                // cannot be read is left out.
                CodebeamerTrackerItem referencedItem = ReviewServices.ReadTrackerItem(i, this._authenticationProvider).Result;
                if(referencedItem != null)
                  trackerItem.ItemReferencesFieldReference.Add(referencedItem);
              }
            });
          }
        }
      }
    }

    /// <summary>
    /// Tries the id as a tracker first; a failed request gives null through OnExceptionReturn, and
    /// any other exception is logged. Without a tracker, the id is loaded as a project and wrapped
    /// as a tracker with type id -1; a failure of that project request is not caught here.
    /// </summary>
    private async Task<CodebeamerTracker> LoadTrackerById(int trackerId)
    {
      bool isTracker = false;
      CodebeamerTracker tracker = null;

      try
      {
        // A failed request is turned into a null result by OnExceptionReturn, so isTracker stays
        // false then and the project fallback runs.
        tracker = (await new TrackerApi(_authenticationProvider).GetTrackerApiV3().WithTrackerId(trackerId).ExecuteAsync()
            .OnExceptionReturn(default(CodebeamerTracker))) as CodebeamerTracker;
        isTracker = tracker is not null;
      }
      catch(Exception ex)
      {
        _logger.Error(ex);
      }

      if (!isTracker)
      {
        var project = (CodebeamerProject)
          (await new ProjectApi(_authenticationProvider).GetProjectApiV3().WithProjectId(trackerId).ExecuteAsync());

        // The wrapper keeps the project's id, name, description, URL and category.
        tracker = new CodebeamerTracker(project.Id, project.Name,project.Description, project.ApiUrl,
                    project.Category, new TrackerType(-1,""), true);
      }

      return tracker;
  
    }




    #region api calls, etc.



    /// <summary>
    /// GetIdFromKey returns -1 for keys it cannot resolve, and such keys load nothing.
    /// </summary>
    protected override Task<IItem<int>> LoadItemByKeyAsync(string key)
    {
      int trackerId = GetIdFromKey(key);

      if (trackerId != -1)
        return LoadItemByIdAsync(trackerId, true);

      return Task.FromResult<IItem<int>>(null);
    }

    /// <summary>
    /// Only the id equal to aliasTable.Group0 is loaded as a tracker item; all other ids come from
    /// the item sets.
    /// </summary>
    protected override async Task<IItem<int>> LoadItemByIdAsync(int id, bool throwException = true)
    {
      switch (id) // Consider an item with _requirementId as master
      {
        case (int)aliasTable.Group0:
          return await LoadTrackerItemByIdAsync(id);

        default:
          return await LoadItemFromSetByIdAsync(id, throwException);
      }
    }

    /// <summary>
    /// An empty or whitespace GUID yields lookupTable.RootElement. Otherwise the cached reference
    /// resolver is asked first, then the target items cache is searched by dropdown option; when
    /// neither finds the GUID, aliasTable.NotFound is returned.
    /// </summary>
    public override async Task<int> FindItemExternalIdByGuidAsync(string referenceTargetGuid, bool throwException = false)
    {
      if (string.IsNullOrWhiteSpace(referenceTargetGuid))
        return lookupTable.RootElement;

      var item = await _codebeamerCachedReferenceResolver.FindItemByGuidAsync(referenceTargetGuid);

      if (item is not null)
        return item.ItemId;

      var allPossItems = _targetItemsCache.ToImmutableList();
      
      var findItem = allPossItems.FindByDropdownOptionsById(referenceTargetGuid);

      // The matching option's first value holds the item id as text.
      if (findItem is not null)
        return int.Parse(findItem.itm1);

      return aliasTable.NotFound;
    }

    /// <summary>
    /// This is part of the rootElement link method. Graphql does provide these info. Restapi does not.
    /// </summary>
    /// <returns> 
    /// Returns the project id if the tracker belongs to a project; otherwise returns the original trackerId.
    ///</returns>
    protected async Task<int> LoadMasterTrackerIdAsync(int trackerId)
    {
      // The tracker's project is read with a cast that gives null when it is not a
      // CodebeamerProject, and the tracker id is then returned.
      var response = await new TrackerApi(_authenticationProvider).GetTrackerApiV3().WithTrackerId(trackerId).ExecuteAsync();
      CodebeamerProject project = response.Project as CodebeamerProject;
      
      return project?.Id ?? trackerId; // returns projectid
    }



    /// <summary>
    /// Loads the definition of one field of a tracker under the schema lock.
    /// </summary>
    protected virtual async Task<AbstractField> LoadTrackerTypeFieldAsync(int trackerId, int fieldId) =>
      await _loadTrackerSchemaLock.LockAsync(async () =>
        await new FieldApi(_authenticationProvider).GetTrackerSchemaFieldApiV3()
          .WithTrackerId(trackerId)
          .WithFieldId(fieldId)
          .ExecuteAsync());
    
    /// <summary>
    /// Loads the field list of a tracker under its own lock.
    /// </summary>
    protected virtual async Task<List<FieldReference>> LoadTrackerTypeFieldsAsync(int trackerId) =>
      await _loadTrackerTypeFieldsLock.LockAsync(async () =>
        await new TrackerApi(_authenticationProvider).GetTrackerFieldsApiV3()
          .WithTrackerId(trackerId)
          .ExecuteAsync());
    
    /// <summary>
    /// Loads the server's tracker types and appends three local types with ids 0, 2 and 3 after
    /// them, so LoadTypesAndFieldsAsync requests fields for these as well.
    /// </summary>
    protected virtual async Task<List<TrackerTypeReference>> LoadTrackerTypesAsync()
    {
      List<TrackerTypeReference> result = await _loadTrackerTypesLock.LockAsync(async () =>
        await new TrackerTypeApi(_authenticationProvider).ListTrackerTypeApiV3().ExecuteAsync());

      result.Add(new TrackerTypeReference(0, "_Package"));
      result.Add(new TrackerTypeReference(2, "Generalization"));
      result.Add(new TrackerTypeReference(3, "Association"));

      return result;
    }

    /// <summary>
    /// Shares _loadTrackersLock with the tracker listing in GetLookupFieldsWithValuesAsync.
    /// </summary>
    protected virtual async Task<Tracker?> LoadTrackerByIdAsync(int projectId) =>
      await _loadTrackersLock.LockAsync(async () =>
        await new TrackerApi(_authenticationProvider).GetTrackerApiV3().WithTrackerId(projectId).ExecuteAsync());

    /// <summary>
    /// Loads types of items of this tracker.
    /// Process:
    /// <list type="number">
    /// <listheader>
    /// <description>
    /// The first time loads all tracker types (<see cref="LoadTrackerTypesAsync"/>).
    /// </description>
    /// </listheader>
    /// <item>
    /// <description>
    /// For each trackerType loads the corresponding fields (<see cref="LoadTrackerTypeFieldsAsync"/>).
    /// </description>
    /// </item>
    /// <item>
    /// <description>
    /// For each field of TrackerTypeReference loads the <see cref="AbstractField"/>
    /// describing the field with the current fieldId within the tracker with the current trackerTypeId
    /// </description>
    /// </item>
    /// </list>
    /// </summary>
    protected virtual async Task<List<TrackerTypeReference>> LoadTypesAndFieldsAsync()
    {
      // For every type, its field list is loaded and parsed into a local parser, then the full
      // definition of its first field is loaded to learn the tracker behind the type. All types
      // run concurrently, and each result goes into the array slot of its type, so the output
      // keeps the input order.
      var types = await LoadTrackerTypesAsync();
      var taskList = new List<Task>(types.Count);
      var trackerTypes = new TrackerTypeReference[types.Count];
      var localFieldsParser = new TrackerFieldsParser();

      for (int i = 0; i < types.Count; ++i)
      {
        // A for-loop variable is shared by all iterations, so the index is copied for the
        // continuations to capture.
        int typeIndex = i;

        var task = LoadTrackerTypeFieldsAsync(types[typeIndex].Id!.Value).ContinueWith(async t =>
        {
          var fieldsJarray = t.Result;
          localFieldsParser.ParseFields(fieldsJarray);

          var task1 = LoadTrackerTypeFieldAsync(types[typeIndex].Id!.Value, fieldsJarray[0].Id!.Value)
            .ContinueWith(tt =>
            {
              AbstractField tField = tt.Result;
              // The returned Id is the tracker id from the field, not the type id. Example: a type
              // with id 5 whose first field belongs to tracker 1200 comes back with Id 1200.
              trackerTypes[typeIndex] = new TrackerTypeReference
              {
                Name = types[typeIndex].Name,
                ApiWebUrl = types[typeIndex].ApiWebUrl,
                Id = tField.Tracker.Id,
                TrackerBase = new TrackerBase { Id = tField.Tracker.Id, ApiWebUrl = tField.Tracker.ApiWebUrl }
              };
            });

          await task1;
        }).Unwrap();

        taskList.Add(task);
      }

      await Task.WhenAll(taskList);

      // The parser is published only after every type has been parsed, so readers never see a
      // partial one.
      _fieldsParser = localFieldsParser;
      
      return trackerTypes.ToList();
    }

    /// <summary>
    /// Loads the full field schema of a tracker under the schema lock.
    /// </summary>
    protected virtual async Task<List<AbstractField>> LoadTrackerSchemaAsync(int trackerId)
    {
      return await _loadTrackerSchemaLock.LockAsync(async () =>
        await new TrackerApi(_authenticationProvider).GetTrackerSchemaApiV3().WithTrackerId(trackerId).ExecuteAsync());
    }
    
    /// <summary>
    /// Loads the tracker configuration under its own lock.
    /// </summary>
    protected virtual async Task<TrackerConfiguration> LoadTrackerConfigurationAsync(int trackerId)
    {
      return await _loadTrackerConfigurationLock.LockAsync(async () =>
        await new TrackerApi(_authenticationProvider).GetTrackerConfigurationApiV3().WithTrackerId(trackerId)
          .ExecuteAsync());
    }


    protected virtual async Task<List<TrackerItem>> LoadTrackerItemsByTrackerIdAsync(int trackerId,
      int? baselineId)
    {
      List<TrackerItem> trackerItemsList;
      
      // Item listing requests are serialised by the async lock; the list is returned after the
      // lock is released.
      using (await _readTrackerItemsByTrackerIdLockAsync.LockAsync())
      {
        Task<List<TrackerItem>> taskFromTrackerItems =
          new TrackerItemApi(_authenticationProvider).ListTrackerItemApiV3().WithTrackerId(trackerId).ExecuteAsync();

        trackerItemsList = await taskFromTrackerItems;
      }

      return trackerItemsList;
    }

    /// <summary>
    /// The tracker items are queried with a fixed query, and the value whose option matches the
    /// tracker id gives the master item id. HTTP errors are logged and the lookup is used instead:
    /// a stored non-zero id is returned, and a stored 0 or a missing key returns trackerId.
    /// Example: a stored value of 0 for tracker 17 returns 17.
    /// </summary>
    protected virtual async Task<int> FindTrackerItemWithMasterTrackerItemId(int trackerId)
    {
      // A null dictionary makes the count null, so the lookup fields are only loaded when it
      // exists and is empty.
      if (_findTargetItemValues?.Count == 0)
        await GetLookupFieldsWithValuesAsync();

      try
      {
        var result = (await new TrackerItemQueryApi(_authenticationProvider)
          .QueryTrackerItemApiV3()
          .WithTrackerId(trackerId)
          .WithQuery(CodebeamerConstants.TrackerItemQuery)
          .ExecuteAsync());

        var findItem = result.Values.AsList().FindByDropdownOptionsById(trackerId.ToString());

        // The match counts only when its first value parses back to the same tracker id; its
        // second value is returned.
        if (findItem is not null && int.Parse(findItem.itm1) == trackerId)
          return findItem.itm2;
      }
      catch(FlurlHttpException ex)
      {
        _logger.Error(ex);
      }

      if (_cbIdLookupValues is not null)
      {
        return _cbIdLookupValues.TryGetValue(EA_Constants.ReferenceTypeTable["MasterTrackerItemReference"] + '_' + trackerId, out int cbId) 
            ? (cbId is 0) ? trackerId : cbId 
            : trackerId;
      }

      return trackerId;
    }

    protected virtual async Task<TrackerItem?> LoadTrackerItemByIdAsync(int id)
    {
      // One item request under the lock; progress advances by one per loaded item.
      var item = await _loadTrackerItemByIdLock.LockAsync(async () =>
        await new TrackerItemApi(_authenticationProvider).GetTrackerItemApiV3().WithItemId(id).ExecuteAsync());
      
      UpdateProgress(1);
      
      return item;
    }

    #endregion
  }
}

/*
 * Runs queued write tasks against the Codebeamer REST API and holds the helpers those tasks use.
 * The helpers replace diagram image attachments, update item fields, create tracker items with or
 * without a parent, and load projects, trackers and relation endpoints. Every remote call is
 * wrapped in a lambda and passed to AddRetry with the configured retry options. Write tasks are
 * drained from a shared stack in rounds and run in parallel. Each finished task is then handed to
 * the sort and hierarchy service and counted in the progress report.
 */
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Api;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RestClient;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector.Diagrams;
using AlraNex.Connect.Common.Authentication;
using MelteBex.UniqueMint;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Extensions;
using Nito.AsyncEx;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector;

public partial class CodebeamerOpenApiConnector : CodebeamerApiConnector
{
    #region Save item

    /// <summary>
    /// Each round moves everything currently on the stack into a list and runs that list with
    /// _parallelOptions. Tasks pushed onto the stack while a round runs are picked up by the next
    /// round. The loop ends only when a round finishes with the stack empty.
    /// </summary>
    protected override async ValueTask ExecuteWriteTaskAsync(ConcurrentStack<IWriteTask> writeTasks, IReaderData<int> reader, CancellationToken cancellationToken)
    {
        var progressReport = BeginProgressReport();
        // The progress tracker is built from the stack as it stands before the first round, and
        // IncreaseProgress is called once per executed task.
        var saveProgress = await SaveOptionsProgress.CreateAsync(progressReport, writeTasks, _configurationService.ParallelizationOptions.MaximalDegreeOfParallelism);

        var round = 0;
        // A task might only be executed after another is done, so we execute as long as tasks remain
        while (!writeTasks.IsEmpty)
        {
            // The round number is copied into a local so each log line shows its round; a task run
            // in the second pass logs as "-2".
            var writeTaskCount = ++round;
            var currentTasks = new List<IWriteTask>();
            // TryPop takes items newest first, but order within a round is not kept anyway because
            // the list runs in parallel.
            while (writeTasks.TryPop(out var task))
            {
                currentTasks.Add(task);
            }

            await Parallel.ForEachAsync(currentTasks, _parallelOptions, async (item, _) =>
            {
                _logger.Info($"execute {item.CommandType}-{writeTaskCount}: {item.MetaInfo}; ID={item.IntermediateObjectGuid.Id}");
                // The item is created before it is added to the sort and hierarchy service, and
                // progress advances only after both steps succeed.
                await ExecuteCreateTaskAsync(item, reader).ConfigureAwait(false);
                await _sortAndHierarchyService.AddItemAsync(item);
                saveProgress.IncreaseProgress();
            });
        }
    }

    #endregion

    #region Attachments

    /// <summary>
    /// Loads all attachments of the item and keeps those whose name starts with the diagram GUID
    /// plus a dot, ignoring case. For example, "&lt;guid&gt;.png" matches but
    /// "&lt;guid&gt;_old.png" does not.
    /// </summary>
    private async Task<List<Attachment>> GetAttachments(TrackerItem trackerItem, DiagramImage image)
    {
        var attachmentApi = _codebeamerRestApiClientDefaultTimeout.Custom.TrackerItemsAttachmentApi;
        Func<Task<AttachmentSearchResult>> loadAttachments = () => attachmentApi.GetTrackerItemAttachmentsAsync(trackerItem.Id, null);
        var attachmentResult = await loadAttachments.AddRetry(_logger, _configurationService.RetryOptions);

        return attachmentResult.Attachments.Where(r => r.Name.StartsWith(image.DiagramGuid + ".", StringComparison.OrdinalIgnoreCase)).ToList();
    }

    private async Task RemoveImageAsync(TrackerItem trackerItem, Attachment attachment)
    {
        var attachmentApi = _codebeamerRestApiClientDefaultTimeout.Custom.TrackerItemsAttachmentApi;
        Func<Task<Attachment>> deleteAttachment = () => attachmentApi.DeleteTrackerItemAttachmentAsync(trackerItem.Id, attachment.Id, null);
        await deleteAttachment.AddRetry(_logger, _configurationService.RetryOptions);
    }

    /// <summary>
    /// Replaces a diagram image by deleting the earlier attachments for that diagram one at a time,
    /// then exporting the diagram to a file and uploading it.
    /// </summary>
    private async Task SaveImageAsync(TrackerItem trackerItem, DiagramImage image)
    {
        var oldImages = await GetAttachments(trackerItem, image);
        // This filter repeats the one in GetAttachments, so it selects the whole returned list.
        foreach (var attachment in oldImages.Where(r => r.Name.StartsWith(image.DiagramGuid + ".", StringComparison.OrdinalIgnoreCase)))
        {
            await RemoveImageAsync(trackerItem, attachment);
        }

        var diagram = await _exportService.ExportDiagramAsync(image);
        // The stream stays open until the method ends, so it remains usable across every upload
        // attempt.
        await using var fileStream = File.OpenRead(diagram);
        var attachmentApi = _codebeamerRestApiClientDefaultTimeout.Custom.TrackerItemsAttachmentApi;
        Func<Task<List<Attachment>>> uploadAttachment = () =>
        {
            // Rewinding makes a repeated attempt send the whole file rather than continue from
            // where an earlier attempt stopped reading.
            fileStream.Position = 0;
            return attachmentApi.UploadTrackerItemAttachmentAsync(trackerItem.Id, fileStream);
        };
        await uploadAttachment.AddRetry(_logger, _configurationService.RetryOptions);
    }

    #endregion

    #region Fields

    /// <summary>
    /// The client reports failure as a pair rather than an exception. The flag is checked only
    /// after AddRetry returns, and a true flag becomes an ApiConnectorException carrying the item
    /// id and message.
    /// </summary>
    private async Task UpdateFieldValuesAsync(int itemId, UpdateTrackerItemField valuesToSend)
    {
        var client = _codebeamerRestApiClientDefaultTimeout;
        Func<Task<(bool, string)>> updateFieldValues = () => client.UpdateFieldValuesAsync(itemId, valuesToSend, true);
        var (throwEx, errMessage) = await updateFieldValues.AddRetry(_logger, _configurationService.RetryOptions);

        if (throwEx)
        {
            throw new ApiConnectorException($"Error updating item {itemId}: {errMessage}");
        }

        _logger.Trace($"model updated: {itemId}");
    }

    #endregion

    #region Parent

    /// <summary>
    /// Creates the item under RootId and passes ParentId only when it is set. The item returned by
    /// the API is not kept.
    /// </summary>
    protected async ValueTask SetParentAsync(ApiResult<TrackerItem> apiResult, CodebeamerTrackerItem item)
    {
        var trackerItemApi = _codebeamerRestApiClientDefaultTimeout.Custom.TrackerItemApi;
        Func<Task<TrackerItem>> createTrackerItem;
        if (apiResult.ParentId != null)
        {
            createTrackerItem = () => trackerItemApi.CreateTrackerItemAsync(RootId, apiResult.CreateBody, apiResult.ParentId);
        }
        else
        {
            createTrackerItem = () => trackerItemApi.CreateTrackerItemAsync(RootId, apiResult.CreateBody);
        }

        await createTrackerItem.AddRetry(_logger, _configurationService.RetryOptions);

        _logger.Trace($"model created: {item.Id}");
    }

    #endregion

    #region Helper

    /// <summary>
    /// Sends basic and custom fields in one request without references, unlike FullUpdate. It
    /// returns true whenever the update does not throw.
    /// </summary>
    protected async ValueTask<bool> PartialUpdate(CodebeamerTrackerItem item)
    {
        var partialChanges = BuildBasicItemField(item);
        partialChanges.AddRange(BuildFields(item));
        await UpdateFieldValuesAsync(item.Id, partialChanges);
        return true;
    }

    /// <summary>
    /// Sends basic fields, custom fields and references together in a single update request for the
    /// item.
    /// </summary>
    protected async ValueTask FullUpdate(ApiResult<TrackerItem> apiResult, CodebeamerTrackerItem item)
    {
        var updateField = BuildBasicItemField(item);
        updateField.AddRange(BuildFields(item));
        updateField.AddRange(BuildReferences(item));
        await UpdateFieldValuesAsync(item.Id, updateField);
    }

    #endregion

    #region Loader

    public override async ValueTask LoadProjectsAsync()
    {
        var projectApi = _codebeamerRestApiClientDefaultTimeout.Custom.ProjectApi;
        Func<Task<List<ProjectReference>>> loadProjects = () => projectApi.GetProjectsAsync();
        var projectResult = await loadProjects.AddRetry(_logger, _configurationService.RetryOptions);

        // Each returned project reference is passed to CreateNewProject in the order the API
        // returned them.
        foreach (var projectReference in projectResult)
        {
            CreateNewProject(projectReference);
        }
    }

    /// <summary>
    /// Starts one tracker request per project id that has a value, skipping null ids, and lets them
    /// all run concurrently. A duplicate id makes Dictionary.Add throw an ArgumentException.
    /// </summary>
    protected override async ValueTask GetAllTrackerForProjectsAsync(IEnumerable<int?> projectIds)
    {
        var tasks = new Dictionary<ProjectKey, Task<List<TrackerReference>>>();
        foreach (var projectId in projectIds.Where(id => id.HasValue))
        {
            var id = projectId!.Value;
            var projectApi = _codebeamerRestApiClientDefaultTimeout.Custom.ProjectApi;
            Func<Task<List<TrackerReference>>> loadTrackers = () => projectApi.GetTrackersAsync(id);
            tasks.Add(new ProjectKey(id), loadTrackers.AddRetry(_logger, _configurationService.RetryOptions));
        }

        // If any request fails, WhenAll throws and no tracker is added. Otherwise Result below no
        // longer blocks, and trackers are added only for projects already present in _projects.
        await Task.WhenAll(tasks.Values);

        foreach (var task in tasks)
        {
            if (_projects.TryGetValue(task.Key, out var projectDetails))
            {
                foreach (var tracker in task.Value.Result)
                {
                    AddTracker(projectDetails, tracker);
                }
            }
        }
    }

    protected async ValueTask ResolveAllRelationsAsync(CodebeamerTrackerItem item)
    {
        // Only relations not yet resolved and of type CodebeamerItemRelation are processed, in
        // parallel.
        await Parallel.ForEachAsync(item.Relations.Where(i => !i.ItemsResolved).OfType<CodebeamerItemRelation>(), _parallelOptions, ResolveRelationItemsAsync);
    }

    /// <summary>
    /// Loads only the missing ends. The source id comes from SourceKey through GetIdFromKey, and
    /// the target comes from TargetId.
    /// </summary>
    private async ValueTask ResolveRelationItemsAsync(CodebeamerItemRelation relation, CancellationToken cancellationToken)
    {
        if (relation.Source == null)
        {
            relation.Source = await LoadItemByIdAsync(GetIdFromKey(relation.SourceKey), false);
        }

        if (relation.Target == null)
        {
            relation.Target = await LoadItemByIdAsync(relation.TargetId, false);
        }
    }

    #endregion

    /// <summary>
    /// Builds the creation model from the item, adds the parent id as an extra argument when the
    /// model has a parent, and returns the created item from the API.
    /// </summary>
    private async ValueTask<TrackerItem> CreateTrackerItemAsync(CodebeamerTrackerItem item)
    {
        var trackerItemApi = _codebeamerRestApiClientDefaultTimeout.Custom.TrackerItemApi;
        var model = item.ToTrackerItemForCreation();
        Func<Task<TrackerItem>> createTrackerItem;
        if (model.Parent != null)
        {
            createTrackerItem = () => trackerItemApi.CreateTrackerItemAsync(RootId, model, model.Parent.Id);
            return await createTrackerItem.AddRetry(_logger, _configurationService.RetryOptions);
        }

        createTrackerItem = () => trackerItemApi.CreateTrackerItemAsync(RootId, model);
        return await createTrackerItem.AddRetry(_logger, _configurationService.RetryOptions);
    }
}

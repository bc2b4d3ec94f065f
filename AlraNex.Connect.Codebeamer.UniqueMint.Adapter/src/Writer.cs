/*
 * Writes intermediate-model changes to Codebeamer through the integer-keyed API connector.
 * ExecuteTaskAsync drops global-tag tasks unless obsolete-item handling is enabled. It then lets
 * the base class prepare the tasks and ask for confirmation. Each create task that carries
 * field-reference links is split into a create without them and a follow-up property update that
 * holds only those links. The adjusted task set is synced first, and sort order and hierarchy are
 * synced after it.
 */
using AlraNex.Connect.Codebeamer.Components.OpenApi;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector.Writer;
using AlraNex.Connect.Common.Authentication;
using MelteBex.UniqueMint.Adapters;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.Adapters;
using MelteBex.UniqueMint.Contracts.ModelReaders;
using TaskStatus = System.Threading.Tasks.TaskStatus;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter;

public class Writer : ApiWriter<int>
{
    public Writer(IApiConnector<int> apiConnector, 
        Func<IModelReader, IModelReader> converterFactory, 
        IReaderData<int> readerData,
        bool diagramsOnly, ConfirmChangesHandler? confirmChangesHandler = null, CancellationToken cancellationToken = default)
        : base(apiConnector, converterFactory, readerData, diagramsOnly, confirmChangesHandler, cancellationToken)
    {
        // Passes true only for API-credential authentication; every other authentication type
        // passes false.
        ApiCall.RetryOnException(_apiConnector.AuthenticationProvider.AuthenticationType == AuthenticationType.ApiCredential);
    }

    public override async Task ExecuteTaskAsync(IEnumerable<IWriteTask> writeTasks)
    {
        // When obsolete items are enabled, every task is kept, including global tags; otherwise
        // GlobalTag tasks are filtered out. ToList materializes the result so writeTasks is
        // enumerated only once.
        var tasksWithoutGlobalTags = _serverSettings.IsObsoleteItemsEnabled ?
            writeTasks.ToList() :
            writeTasks.Where(t => t.CommandType != TaskType.GlobalTag).ToList();
        // An empty list returns here, before any preparation, confirmation or sync.
        if (!tasksWithoutGlobalTags.Any())
        {
            _logger.Info("No tasks to write found");
            return;
        }

        var preparedTasks = await PrepareTasksAndConfirmChangesAsync(tasksWithoutGlobalTags, _cancellationToken);
        // Nothing is written when confirmation stopped the sync or preparation left no tasks.
        if (preparedTasks.ContinueSync && preparedTasks.Any())
        {
            // Uses an index loop because elements are replaced in place. UpdateTasks grows during
            // the loop, but CreateTasks keeps its length.
            for (var i = 0; i < preparedTasks.CreateTasks.Count; i++)
            {
                var createTask = preparedTasks.CreateTasks[i] as IElementWriteTask;
                if (createTask.IntermediateReferences.Any(r => r.GroupName.StartsWith("FieldReference_", StringComparison.Ordinal)))
                {
                    // The replacement create task keeps every reference except the
                    // "FieldReference_" groups, along with the same GUID, meta info, object and
                    // owner.
                    preparedTasks.CreateTasks[i] = new ElementWriteTask(TaskType.Element, createTask.IntermediateObjectGuid,
                        createTask.MetaInfo, createTask.IntermediateObject,
                        createTask.IntermediateReferences.Where(r => !r.GroupName.StartsWith("FieldReference_", StringComparison.Ordinal)),
                        createTask.IntermediateObjectOwnerGuid);
                    // The empty property set means this update carries only the moved
                    // field-reference links for the same element GUID.
                    preparedTasks.UpdateTasks.Add(new PropertyWriteTask(TaskType.Property, createTask.IntermediateObjectGuid,
                        createTask.MetaInfo, Enumerable.Empty<IntermediateProperty>(),
                        createTask.IntermediateReferences.Where(r => r.GroupName.StartsWith("FieldReference_", StringComparison.Ordinal)),
                        createTask.IntermediateObjectOwnerGuid));
                }
            }
            await _apiConnector.SyncWriteTasksAsync(preparedTasks, _readerData, _cancellationToken)
                .ConfigureAwait(false);
            // Runs only after the write tasks have finished syncing.
            await _apiConnector.SyncSortAndHierarchyAsync(_cancellationToken);
        }
    }
}

/*
 * Writes the differences between two states of an intermediate repository to an external API.
 * SaveAsync diffs the two states and passes the diff, the converter factory and this writer to an
 * ApiTransactionCoordinator. Subclasses implement ExecuteTaskAsync and can call
 * PrepareTasksAndConfirmChangesAsync to split tasks into create, update, delete and unchanged
 * groups, move orphaned tasks under the root, order the create tasks by owner subtree, optionally
 * gather statistics, and let the confirm handler veto the run. The synchronous methods block on
 * their async counterparts through AsyncContext.
 */
using System.Diagnostics;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector.Extensions;
using AlraNex.Connect.Common.ApiConnector.Sorting;
using AlraNex.Connect.Common.Settings;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.UniqueMint;
using MelteBex.UniqueMint.Adapters;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.Adapters;
using MelteBex.UniqueMint.Contracts.ModelReaders;
using MelteBex.UniqueMint.Extensions;
using MelteBex.UniqueMint.Metamodel;
using MelteBex.UniqueMint.ModelViews;
using NLog;
using TaskType = MelteBex.UniqueMint.Contracts.Adapters.TaskType;

namespace AlraNex.Connect.Common.ApiConnector.Writer;

public abstract class ApiWriter<T> : IApiConnectorWriter
{
    protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Receives the grouped tasks after the create tasks are sorted; returning false sets
    /// ContinueSync to false.
    /// </summary>
    public delegate bool ConfirmChangesHandler(
        IEnumerable<IWriteTask> updateTasks,
        IEnumerable<IWriteTask> createTasks,
        IEnumerable<IWriteTask> deleteTasks);

    protected readonly ConfirmChangesHandler? _confirmChangesHandler;
    protected readonly Func<IModelReader, IModelReader> _converterFactory;
    protected readonly IReaderData<T> _readerData;
    protected readonly IApiConnector<T> _apiConnector;
    protected readonly IApiSetting _serverSettings;
    protected readonly CancellationToken _cancellationToken;

    protected ApiWriter(IApiConnector<T> apiConnector, Func<IModelReader, IModelReader> converterFactory,
        IReaderData<T> readerData, bool diagramsOnly, ConfirmChangesHandler? confirmChangesHandler,
        CancellationToken cancellationToken)
    {
        _apiConnector = apiConnector;
        _serverSettings = apiConnector.Settings;
        _readerData = readerData;
        _confirmChangesHandler = confirmChangesHandler;
        _converterFactory = converterFactory;

        _diagramsOnly = diagramsOnly;
        _cancellationToken = cancellationToken;
    }

    /// <summary>
    /// When true, preparation drops every task whose UML type is not, and does not inherit from, a
    /// diagram reference.
    /// </summary>
    private bool _diagramsOnly;

    private bool _isStatisticsRun;

    /// <summary>
    /// When set, preparation calls CalculateStatisticsForSortingAsync on the connector after
    /// sorting.
    /// </summary>
    public bool IsStatisticsRun
    {
        get => _isStatisticsRun;
        set => _isStatisticsRun = value;
    }

    private OrderingData _orderingData;

    public OrderingData OrderingData
    {
        get => _orderingData;
        set => _orderingData = value;
    }

    public void ExecuteTask(IEnumerable<IWriteTask> writeTasks)
    {
        // AsyncContext.Run blocks the calling thread until the task finishes and runs its
        // continuations on that thread.
        Nito.AsyncEx.AsyncContext.Run(() => ExecuteTaskAsync(writeTasks));
    }

    public abstract Task ExecuteTaskAsync(IEnumerable<IWriteTask> tasks);


    public ISet<Identifier> Save(IIntermediateRepository repository, ObjectId @from, ObjectId to,
        SaveOptions saveOptions)
    {
        return Nito.AsyncEx.AsyncContext.Run(() => SaveAsync(repository, from, to, saveOptions));
    }

    public virtual async Task<ISet<Identifier>> SaveAsync(IIntermediateRepository repository, ObjectId @from,
        ObjectId to, SaveOptions saveOptions)
    {
        // Equal object ids mean there is nothing to write, so the repository is not read at all.
        if (from == to) return new HashSet<Identifier>();

        var fromModelView = new ReadOnlySelectiveView(repository, from, ReferenceConstraints.All);
        var toModelView = new ReadOnlySelectiveView(repository, to, ReferenceConstraints.All);

        var diff = repository.Diff(fromModelView, toModelView, ReferenceConstraints.Between, ReferenceConstraints.External);
        var modifier = new ApiTransactionCoordinator(fromModelView, toModelView, _converterFactory, this);
        var result = await modifier.WriteAsync(diff).ConfigureAwait(false);
        return result;
    }

    protected async Task<PreparedWriteTasks> PrepareTasksAndConfirmChangesAsync(IEnumerable<IWriteTask> tasks,
        CancellationToken token)
    {
        // ContinueSync starts true; only a refusal from the confirm handler turns it off.
        var tasksToDoGroups = new PreparedWriteTasks
        {
            ContinueSync = true
        };
        foreach (var writeTask in tasks)
        {
            // Because && binds tighter than ||, Reference tasks are skipped whether or not
            // diagramsOnly is set.
            if (_diagramsOnly && !writeTask.MetaInfo.GetUmlType().IsOrInheritsFrom(UmlDataType.UmlDiagramReference) ||
                writeTask.CommandType == TaskType.Reference) continue;

            switch (writeTask.CommandType)
            {
                // A create whose id already has an external mapping exists on the server, so the
                // next case rewrites it as an update built from its property bag.
                case TaskType.Create when !_readerData.InternalToExternalIds.ContainsKey(writeTask.IntermediateObjectGuid.Id):
                    tasksToDoGroups.CreateTasks.Add(writeTask);
                    break;
                case TaskType.Create:
                    //Just move the items from createTasks if they are already confirmed
                    tasksToDoGroups.UpdateTasks.Add(new PropertyWriteTask(TaskType.Update,
                        writeTask.IntermediateObjectGuid, writeTask.MetaInfo,
                        ((IElementWriteTask)writeTask).IntermediateObject.PropertyBag,
                        writeTask.IntermediateReferences,
                        writeTask.IntermediateObjectOwnerGuid));
                    break;
                case TaskType.Update:
                {
                    // Update tasks that are not property tasks are dropped from every group.
                    if (writeTask is not IPropertyWriteTask propertyWriteTask) continue;
                    tasksToDoGroups.UpdateTasks.Add(propertyWriteTask);
                    break;
                }
                case TaskType.Delete:
                    tasksToDoGroups.DeleteTasks.Add(writeTask);
                    break;
                case TaskType.None:
                    tasksToDoGroups.UnchangedTasks.Add(writeTask);
                    break;
            }
        }

        // Default handling for invalid tasks
        // If we need to create an element that is not a child of a processable item, we set the owner to the root
        var allIdsToCreate = _readerData.InternalToExternalIds.Keys
            .Union(tasksToDoGroups.CreateTasks.Select(task => task.IntermediateObjectGuid.Id)).ToHashSet();
        // A create task whose owner is null, or neither already mapped nor being created in this
        // run, is reparented to the root. For example, B owned by an unmapped A that is not being
        // created gets the root as its owner.
        foreach (var writeTask in tasksToDoGroups.CreateTasks.Where(task =>
                         !allIdsToCreate.Contains(task.IntermediateObjectOwnerGuid?.Id ?? "")))
            writeTask.IntermediateObjectOwnerGuid = (Identifier)_readerData.RootEAGuid;

        // Update tasks get the same owner fallback, checked against the same set of ids.
        foreach (var writeTask in tasksToDoGroups.UpdateTasks.Where(task =>
                     !allIdsToCreate.Contains(task.IntermediateObjectOwnerGuid?.Id ?? "")))
            writeTask.IntermediateObjectOwnerGuid = (Identifier)_readerData.RootEAGuid;

        // A single create task needs no ordering.
        if (tasksToDoGroups.CreateTasks.Count > 1)
            tasksToDoGroups.CreateTasks = SortTasks(tasksToDoGroups.CreateTasks);

        if (IsStatisticsRun)
        {
            await _apiConnector.CalculateStatisticsForSortingAsync(tasksToDoGroups, _readerData, token)
                .ConfigureAwait(false);
        }

        // Trigger Confirm Changes of the preview application.
        // It is still possible that some changes get rolled back afterwards.
        if (_confirmChangesHandler != null &&
            !_confirmChangesHandler(tasksToDoGroups.UpdateTasks, tasksToDoGroups.CreateTasks,
                tasksToDoGroups.DeleteTasks))
        {
            // The tasks are still returned, so callers must check ContinueSync before writing
            // anything.
            _logger.Info("Aborted by ConfirmChangesHandler");
            tasksToDoGroups.ContinueSync = false;
        }

        // The groups are logged after any owner changes, so the trace shows the owners that will
        // be used.
        TraceLogTasks(tasksToDoGroups.CreateTasks, "create");
        TraceLogTasks(tasksToDoGroups.UpdateTasks, "update");
        TraceLogTasks(tasksToDoGroups.DeleteTasks, "delete");


        return tasksToDoGroups;
    }

    /// <summary>
    /// Starts from each task whose owner is not itself being created and collects that task's
    /// subtree, finding the children of a node by scanning every task for a matching owner, with no
    /// depth limit. For example, with A owned by the root, B owned by A and C owned by B, only A is
    /// a starting point, and its traversal yields A, B and C. Tasks that sit in an owner cycle are
    /// never a starting point, so they are left out of the result.
    /// </summary>
    private List<IWriteTask> SortTasks(IEnumerable<IWriteTask> tasks)
    {
        List<IWriteTask> result = [];
        var allProcessedElements = tasks.Select(task => task.IntermediateObjectGuid).ToHashSet();
        // Owners are compared here as whole Identifier values, whereas the preparation step
        // compared their Id strings.
        foreach (var task in tasks.Where(task => !allProcessedElements.Contains(task.IntermediateObjectOwnerGuid)))
        {
            var tasksInCreatedSubtree = task.TraverseAndSortTasks(
                    task => tasks.Where(item => item.IntermediateObjectOwnerGuid == task.IntermediateObjectGuid),
                    uint.MaxValue);
            result.AddRange(tasksInCreatedSubtree);
        }

        return result;
    }

    /// <summary>
    /// Writes one trace line per task with its id and its owner's id, which is blank when the owner
    /// is null.
    /// </summary>
    protected void TraceLogTasks(IEnumerable<IWriteTask> tasks, string commandType)
    {
        _logger.Trace("list of items to " + commandType);
        foreach (var writeTask in tasks)
            _logger.Trace("ID: " + writeTask.IntermediateObjectGuid.Id + "; owner ID: " +
                          writeTask.IntermediateObjectOwnerGuid?.Id);
    }
}

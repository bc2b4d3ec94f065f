/*
 * Keeps an in-memory set of items to sort, keyed by object guid, and works out their order and
 * parent links before they are written. UpdateReaderData must be called first: it stores the root
 * id, the reader data and the prepared write tasks and, by default, rebuilds the item set from the
 * unchanged tasks, leaving out the root. AddItemAsync and UpdateItem then add or change items
 * under one shared lock, recording parent moves and positions read from each task's sort tag.
 * SyncSortOrderAndHierarchyAsync runs the derived sorting from the root and returns how many items
 * changed. UpdateTaskWriteStates afterwards turns those changes into update tasks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector.Writer;
using AlraNex.Connect.Common.Connector.Contract;
using AlraNex.Connect.Common.Settings;
using MelteBex.UniqueMint.Adapters;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.Adapters;
using Nito.AsyncEx;
using NLog;
using StringComparer = System.StringComparer;

namespace AlraNex.Connect.Common.ApiConnector.Sorting;

// ReSharper disable once InconsistentNaming
public abstract class SortAndHierarchyServiceBase<T, TItemToSort>
    : ISortAndHierarchyServiceBase<T>, IDisposable
    where TItemToSort : ItemToSortBase<T>
{
    protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    private bool isDisposed;

    protected string _internalRootGuid;
    protected T _externalRootId;
    /// <summary>
    /// Created with a case-insensitive comparer, but SetUnchangedItems replaces it with a
    /// ToDictionary result that uses the default comparer, so lookups after that are
    /// case-sensitive.
    /// </summary>
    protected Dictionary<string, TItemToSort> _allInternalItems;
    protected IReaderData<T> _readerData;

    protected readonly string _ordinalTagName;
    protected ISortOptionConfiguration _sortConfiguration;
    protected PreparedWriteTasks _preparedTasks;
    /// <summary>
    /// Serializes AddItemAsync (async wait) and UpdateItem (blocking wait), so the two never change
    /// the item map at the same time.
    /// </summary>
    protected readonly AsyncLock _updateLock = new();
    protected readonly ConnectorProgress _connectorProgress;
    /// <summary>
    /// Derived classes order and re-parent the items below parentId; SyncSortOrderAndHierarchyAsync
    /// calls it with the external root.
    /// </summary>
    protected abstract Task SetSortOrderAndParentsByItemIdAsync(T parentId, bool updateTarget, CancellationToken cancellationToken, ConnectorProgressScope progressScope = null);

    #region constructor

    /// <summary>
    /// The ConnectorProgress built here is owned by this instance and released in Dispose.
    /// </summary>
    public SortAndHierarchyServiceBase(ISortOptionConfiguration sortConfiguration, string ordinalTagName, IExtendedProgressBarScope progressBarScope)
    {
        _sortConfiguration = sortConfiguration;
        _ordinalTagName = ordinalTagName;
        _allInternalItems = new Dictionary<string, TItemToSort>(StringComparer.OrdinalIgnoreCase);
        _connectorProgress = new ConnectorProgress(progressBarScope);
        _logger.Info($"SortAndHierarchyServiceBase() - SortMode: {_sortConfiguration.GetSortMode()}");
    }

    #endregion

    #region public methods

    /// <summary>
    /// Passing resetChanges as false keeps the current item map, so changes already recorded by
    /// UpdateItem survive a refresh of the reader data.
    /// </summary>
    public void UpdateReaderData(T externalRootId, IReaderData<T> readerData, PreparedWriteTasks preparedTasks, bool resetChanges = true)
    {
        _externalRootId = externalRootId;
        _readerData = readerData;
        _preparedTasks = preparedTasks;

        if (resetChanges)
        {
            SetUnchangedItems();
        }
    }

    protected void SetUnchangedItems()
    {
        // If the external root has no internal id, the root guid and the item map keep their
        // earlier values. A null from CreateItemToSort drops that task, and two tasks with the
        // same ObjectGuid make ToDictionary throw.
        if (_readerData.ExternalToInternalIds.TryGetValue(_externalRootId, out var id))
        {
            _internalRootGuid = id;
            _allInternalItems = _preparedTasks.UnchangedTasks
                                    .Where(a => a.IntermediateObjectGuid.Id != _internalRootGuid)
                                    .Select(a => CreateItemToSort(a, _readerData))
                                    .Where(a => a != null)
                                    .ToDictionary(a => a.ObjectGuid);
        }
    }

    public async Task AddItemAsync(IWriteTask task, CancellationToken cancellationToken)
    {
        using (await _updateLock.LockAsync(cancellationToken))
        {
            // An item whose guid is already known is left as it is. A task that CreateItemToSort
            // rejects with null is ignored.
            if (!_allInternalItems.TryGetValue(task.IntermediateObjectGuid.Id, out var itemToSort))
            {
                var item = CreateItemToSort(task, _readerData);

                if (item == null)
                    return;

                _allInternalItems.Add(item.ObjectGuid, item);
            }
        }
    }

    /// <summary>
    /// Example: an item moved from parent A to B gets ParentIdChanged true, PreviousParentId A and
    /// ParentId B. Equals is called on currentParentId, so for a reference type T it must not be
    /// null.
    /// </summary>
    public virtual void UpdateItem(IWriteTask task, T currentParentId, T newParentId, CancellationToken cancellationToken)
    {
        using (_updateLock.Lock(cancellationToken))
        {
            if (!_allInternalItems.TryGetValue(task.IntermediateObjectGuid.Id, out var itemToSort))
            {
                itemToSort = CreateItemToSort(task, _readerData);

                if (itemToSort == null)
                    return;

                _allInternalItems.Add(itemToSort.ObjectGuid, itemToSort);
            }

            // check for changed element parent
            if (!currentParentId.Equals(newParentId))
            {
                itemToSort.ParentIdChanged = true;
                itemToSort.PreviousParentId = currentParentId;
                itemToSort.ParentId = newParentId;
            }

            // A task without a sort position tag yields 0, so the item's position is reset to 0.
            int newOrdinal = GetOrdinalNumber(task);

            if (itemToSort.Position != newOrdinal)
            {
                itemToSort.Position = newOrdinal;
            }
        }
    }

    /// <summary>
    /// Reads the Sort::Pos info tag from the meta info of an element or property task. Any other
    /// task type, missing meta info or a tag that is not an integer gives 0. Example: a tag of "3"
    /// gives 3, and "abc" gives 0.
    /// </summary>
    protected int GetOrdinalNumber(IWriteTask task)
    {
        int ordinal = 0; //default value
        MetaInfo metaInfo = null;

        if (task is IElementWriteTask elementWriteTask)
        {
            metaInfo = elementWriteTask.MetaInfo;
        }
        else if (task is IPropertyWriteTask propertyWriteTask)
        {
            metaInfo = propertyWriteTask.MetaInfo;
        }

        if (metaInfo != null &&
            int.TryParse(metaInfo.GetInfoTag($"{SortConstants.SortNamespace}{SortConstants.Pos}"), out int ord))
        {
            ordinal = ord;
        }

        return ordinal;
    }

    public async Task<int> SyncSortOrderAndHierarchyAsync(bool updateTarget, CancellationToken cancellationToken)
    {
        _logger.Info($"SyncSortOrderAndHierarchyAsync({updateTarget}) - entering...");
        var sw = System.Diagnostics.Stopwatch.StartNew();

        // Sorting needs the root id and the reader data that UpdateReaderData stores.
        if (_readerData == null)
        {
            throw new ApiConnectorException("Update reader data before start sorting of items.");
        }

        try
        {
            // By default the progress total is the number of items, taken before sorting starts.
            await _connectorProgress.SetTotalCountAsync(GetSortProgressBarSteps()).ConfigureAwait(false);

            await _connectorProgress.PauseAsync(cancellationToken);
            await SetSortOrderAndParentsByItemIdAsync(_externalRootId, updateTarget, cancellationToken);

            await MoveDeletedToObsoleteItemsAsync(updateTarget, cancellationToken);

            // Counts every item whose HasChanged is true, including items changed before this
            // call.
            return _allInternalItems.Count(e => e.Value.HasChanged);
        }
        finally
        {
            // Runs on success, on failure and on cancellation, so the elapsed time is always
            // logged.
            _logger.Info($"SyncSortOrderAndHierarchyAsync({updateTarget}) - exit ({sw.Elapsed.TotalSeconds:0.00}s)");
        }
    }

    protected virtual string GetProgressBarName()
    {
        return "Sort items";
    }

    protected virtual int GetSortProgressBarSteps()
    {
        return _allInternalItems.Count;
    }

    /// <summary>
    /// The default does nothing; overrides deal with deleted items after the hierarchy has been
    /// sorted.
    /// </summary>
    protected virtual Task MoveDeletedToObsoleteItemsAsync(bool updateTarget, CancellationToken cancellationToken, ConnectorProgressScope scope = null)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Moves the task of each changed item out of the Create or Unchanged list into UpdateTasks and
    /// sets its type to Update. Tasks of any other type stay in place. A second call adds nothing,
    /// because the moved tasks are then of type Update.
    /// </summary>
    public void UpdateTaskWriteStates()
    {
        foreach (var item in _allInternalItems.Where(e => e.Value.HasChanged).Select(e => e.Value))
        {
            // eliminate old commando
            switch (item.WriteTask.CommandType)
            {
                case TaskType.Create:
                    _preparedTasks.CreateTasks.Remove(item.WriteTask);
                    break;
                case TaskType.Unchanged:
                    _preparedTasks.UnchangedTasks.Remove(item.WriteTask);
                    break;
            }

            if (item.WriteTask.CommandType == TaskType.Unchanged ||
                item.WriteTask.CommandType == TaskType.Create)
            {
                item.WriteTask.CommandType = TaskType.Update;
                _preparedTasks.UpdateTasks.Add(item.WriteTask);
            }
        }
    }

    #endregion

    /// <summary>
    /// Default no-op for derived classes that need no start-up step.
    /// </summary>
    public virtual Task StartSynchronizationAsync(string externalRootId, CancellationToken cancellationToken)
    {
        return Task.CompletedTask;
    }

    public abstract List<TItemToSort> GetSortedEAItemsByParentId(T parentId);

    protected abstract TItemToSort CreateItemToSort(IWriteTask task, IReaderData<T> readerDate);

    /// <summary>
    /// Orders by the key from GetCategorySort, then by Position, then by Name. Example: two tasks
    /// in the same category at position 2 are ordered by name.
    /// </summary>
    protected List<TItemToSort> SortItems(IEnumerable<TItemToSort> filteredItems)
    {
        var sortedItems = filteredItems
                          .OrderBy(a => GetCategorySort(a.Category))
                          .ThenBy(a => a.Position)
                          .ThenBy(a => a.Name).ToList();

        return sortedItems;
    }

    /// <summary>
    /// With FreeSort, every category other than Package and Diagram maps to None, so those items
    /// are ordered only by position and name. With DiagramAbovePackage, Package and Diagram trade
    /// keys in both modes, so each sorts where the other would have.
    /// </summary>
    protected ItemEaCategory GetCategorySort(ItemEaCategory category)
    {
        var sortMode = _sortConfiguration.GetSortMode();

        //free sort (custom elements can be sorted freely)
        if (sortMode.HasFlag(SortModeEa.FreeSort))
        {
            // abhängig vom DiagramAbovePackage Wert dreh Diagram-und Package-Kategorie um oder nicht.
            if (sortMode.HasFlag(SortModeEa.DiagramAbovePackage))
            {
                switch (category)
                {
                    case ItemEaCategory.Package:
                        return ItemEaCategory.Diagram;

                    case ItemEaCategory.Diagram:
                        return ItemEaCategory.Package;

                    default:
                        return ItemEaCategory.None;
                }
            }
            else
            {
                switch (category)
                {
                    case ItemEaCategory.Package:
                        return ItemEaCategory.Package;

                    case ItemEaCategory.Diagram:
                        return ItemEaCategory.Diagram;

                    default:
                        return ItemEaCategory.None;
                }
            }
        }

        //no free sort (unique mint elements sort first then custom elements like tasks)
        //abhängig vom DiagramAbovePackage Wert dreh Diagram-und Package-Kategorie um oder nicht.
        if (sortMode.HasFlag(SortModeEa.DiagramAbovePackage))
        {
            switch (category)
            {
                case ItemEaCategory.Package:
                    return ItemEaCategory.Diagram;

                case ItemEaCategory.Diagram:
                    return ItemEaCategory.Package;
            }
        }

        // keine der bisherigen Sortierungen
        return category;
    }

    #region IDisposable

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// isDisposed makes repeated calls harmless; only the progress object is released.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (isDisposed)
            return;

        if (disposing)
        {
            _connectorProgress.Dispose();
        }

        isDisposed = true;
    }

    #endregion
}

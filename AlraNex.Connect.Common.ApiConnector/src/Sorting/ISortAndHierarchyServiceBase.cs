/*
 * Declares a disposable service, generic over identifier type T, that is fed reader data and
 * prepared write tasks, accepts added and moved tasks, and runs a sort-order and hierarchy sync
 * returning an int count.
 */
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector.Writer;
using MelteBex.UniqueMint.Contracts;

namespace AlraNex.Connect.Common.ApiConnector.Sorting;

/// <summary>
/// The main service to synchronize sort order and model hierarchy.
/// </summary>
public interface ISortAndHierarchyServiceBase<T> : IDisposable
{
    void UpdateReaderData(T externalRootId, IReaderData<T> readerData, PreparedWriteTasks preparedTasks, bool resetChanges = true);

    Task AddItemAsync(IWriteTask task, CancellationToken cancellationToken);

    void UpdateItem(IWriteTask task, T currentParentId, T newParentId, CancellationToken cancellationToken);

    Task<int> SyncSortOrderAndHierarchyAsync(bool updateTarget, CancellationToken cancellationToken);

    void UpdateTaskWriteStates();

    /// <summary>
    /// Unlike UpdateReaderData, this takes the root id as a string rather than as T.
    /// </summary>
    Task StartSynchronizationAsync(string externalRootId, CancellationToken cancellationToken);
}

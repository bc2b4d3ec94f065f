using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using MelteBex.Components.Codebeamer.OpenApi.Model.Extension;

namespace MelteBex.Components.Codebeamer.OpenApi.Api.Extension;

/// <summary>
/// Child operations on trackers and tracker items. Both find methods are paged: page counts from 1
/// and works together with pageSize. Trackers use ChildTrackerResult and tracker items use
/// ChildTrackerItemResult. Replace and reorder send an UpdateChildrenRequest and return the
/// resulting children page, whose size is set by resultPageSize (50 when omitted). The two add
/// methods return an Itemref to the new item: one adds directly under a tracker and the other under
/// an existing tracker item. Every method takes operationIndex, 0 by default, and a cancellation
/// token, and throws ApiException when the call fails.
/// </summary>
public interface ITrackerItemExApi
{
    /// <summary>
    ///     Find Children of a Tracker
    /// </summary>
    /// <exception cref="ApiException">Thrown when fails to make API call</exception>
    /// <param name="trackerId">The id of the tracker</param>
    /// <param name="page">Result-page offset, starts from 1. Can be used with pageSize to implement pagination. (optional)</param>
    /// <param name="pageSize">Total items to return in the result page. Can be used with page to implement pagination. (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of ChildTrackerResult</returns>
    Task<ChildTrackerResult> FindTrackerChildrenAsync(int trackerId, int? page = null, int? pageSize = null, int operationIndex = 0, CancellationToken cancellationToken = default);

    /// <summary>
    ///     Find Children of a TrackerItem
    /// </summary>
    /// <exception cref="ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId">Item id</param>
    /// <param name="page">Result-page offset, starts from 1. Can be used with pageSize to implement pagination. (optional)</param>
    /// <param name="pageSize">Total items to return in the result page. Can be used with page to implement pagination. (optional)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of ChildTrackerItemResult</returns>
    Task<ChildTrackerItemResult> FindTrackerItemChildrenAsync(int itemId, int? page = null, int? pageSize = null, int operationIndex = 0, CancellationToken cancellationToken = default);

    /// <summary>
    ///     Replace all children of the specified item
    /// </summary>
    /// <exception cref="ApiException">Thrown when fails to make API call</exception>
    /// <param name="itemId">Item id</param>
    /// <param name="updateTrackerItemChildrenRequest"></param>
    /// <param name="resultPageSize">Result-page size to be returned by the operation (optional, default to 50)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of ChildTrackerItemResult</returns>
    Task<ChildTrackerItemResult> ReplaceChildrenOfTrackerItemAsync(int itemId, UpdateChildrenRequest updateTrackerItemChildrenRequest, int? resultPageSize = null,
        int operationIndex = 0, CancellationToken cancellationToken = default);

    /// <summary>
    ///     Reorder the children of a tracker
    /// </summary>
    /// <exception cref="ApiException">Thrown when fails to make API call</exception>
    /// <param name="trackerId">tracker id</param>
    /// <param name="updateTrackerItemChildrenRequest"></param>
    /// <param name="resultPageSize">Result-page size to be returned by the operation (optional, default to 50)</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of ChildTrackerResult</returns>
    Task<ChildTrackerResult> ReorderChildrenOfTrackerAsync(int trackerId, UpdateChildrenRequest updateTrackerItemChildrenRequest, int? resultPageSize = null,
        int operationIndex = 0, CancellationToken cancellationToken = default);

    /// <summary>
    ///     Add item to the specified tracker.
    /// </summary>
    /// <exception cref="ApiException">Thrown when fails to make API call</exception>
    /// <param name="trackerId">tracker id</param>
    /// <param name="itemRevision"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of Itemref</returns>
    Task<Itemref> AddChildToTrackerAsync(int trackerId, TrackerItemRevision itemRevision, int operationIndex = 0, CancellationToken cancellationToken = default);

    /// <summary>
    ///     Add item to the specified tracker item.
    /// </summary>
    /// <exception cref="ApiException">Thrown when fails to make API call</exception>
    /// <param name="trackerId">tracker id</param>
    /// <param name="itemRevision"></param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of Itemref</returns>
    Task<Itemref> AddChildToTrackerItemAsync(int trackerId, TrackerItemRevision itemRevision, int operationIndex = 0, CancellationToken cancellationToken = default);
}

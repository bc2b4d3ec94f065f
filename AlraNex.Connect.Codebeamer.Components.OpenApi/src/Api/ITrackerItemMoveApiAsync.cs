using System.Collections.Generic;
using System.Threading.Tasks;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api;

/// <summary>
/// Represents a collection of functions to interact with the API endpoints
/// </summary>
public interface ITrackerItemMoveApiAsync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
{
    #region Asynchronous Operations
    /// <summary>
    /// List tracker fields between source and target trackers
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="sourceTrackerId">Source Tracker ID</param>
    /// <param name="targetTrackerId">Target Tracker ID</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of TrackerItemFieldMappingInfo</returns>
    System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemFieldMappingInfo> GetItemMoveFieldMappingAsync(int sourceTrackerId, int targetTrackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

    /// <summary>
    /// List tracker fields between source and target trackers
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="sourceTrackerId">Source Tracker ID</param>
    /// <param name="targetTrackerId">Target Tracker ID</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of ApiResponse (TrackerItemFieldMappingInfo)</returns>
    System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemFieldMappingInfo>> GetItemMoveFieldMappingWithHttpInfoAsync(int sourceTrackerId, int targetTrackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    /// <summary>
    /// Moves tracker items into a specified tracker.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="trackerItemMoveRequest">Specification of a tracker item move operation</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of JobReference</returns>
    System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.JobReference> MoveTrackerItemsAsync(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemMoveRequest trackerItemMoveRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

    /// <summary>
    /// Moves tracker items into a specified tracker.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="trackerItemMoveRequest">Specification of a tracker item move operation</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
    /// <returns>Task of ApiResponse (JobReference)</returns>
    System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.JobReference>> MoveTrackerItemsWithHttpInfoAsync(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemMoveRequest trackerItemMoveRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    #endregion Asynchronous Operations
}

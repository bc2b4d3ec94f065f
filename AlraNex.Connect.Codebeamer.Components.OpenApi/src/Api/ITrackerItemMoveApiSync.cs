using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api;

/// <summary>
/// Represents a synchronous collection of functions to interact with the API endpoints
/// </summary>
public interface ITrackerItemMoveApiSync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
{
    /// <summary>
    /// List tracker fields between source and target trackers
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="sourceTrackerId">Source Tracker ID</param>
    /// <param name="targetTrackerId">Target Tracker ID</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>TrackerItemFieldMappingInfo</returns>
    TrackerItemFieldMappingInfo GetItemMoveFieldMapping(int sourceTrackerId, int targetTrackerId, int operationIndex = 0);

    /// <summary>
    /// List tracker fields between source and target trackers
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="sourceTrackerId">Source Tracker ID</param>
    /// <param name="targetTrackerId">Target Tracker ID</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of TrackerItemFieldMappingInfo</returns>
    ApiResponse<TrackerItemFieldMappingInfo> GetItemMoveFieldMappingWithHttpInfo(int sourceTrackerId, int targetTrackerId, int operationIndex = 0);
    /// <summary>
    /// Moves tracker items into a specified tracker.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="trackerItemMoveRequest">Specification of a tracker item move operation</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>JobReference</returns>
    JobReference MoveTrackerItems(TrackerItemMoveRequest trackerItemMoveRequest, int operationIndex = 0);

    /// <summary>
    /// Moves tracker items into a specified tracker.
    /// </summary>
    /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
    /// <param name="trackerItemMoveRequest">Specification of a tracker item move operation</param>
    /// <param name="operationIndex">Index associated with the operation.</param>
    /// <returns>ApiResponse of JobReference</returns>
    ApiResponse<JobReference> MoveTrackerItemsWithHttpInfo(TrackerItemMoveRequest trackerItemMoveRequest, int operationIndex = 0);
}

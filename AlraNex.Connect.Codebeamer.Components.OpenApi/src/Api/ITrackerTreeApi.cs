using System.Collections.Generic;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of synchronous functions to interact with the API
    /// </summary>
    public interface ITrackerTreeApiSync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        /// <summary>
        /// Get the tracker tree of a project
        /// </summary>
        List<TrackerTree> ListTrackerTree(int projectId, int? workingSetId = default(int?), int? revision = default(int?), int operationIndex = 0);

        /// <summary>
        /// Get the tracker tree of a project
        /// </summary>
        ApiResponse<List<TrackerTree>> ListTrackerTreeWithHttpInfo(int projectId, int? workingSetId = default(int?), int? revision = default(int?), int operationIndex = 0);

        /// <summary>
        /// Update the tracker tree of a project
        /// </summary>
        JsonView UpdateTrackerTree(int projectId, List<TrackerTree> trackerTree, int? workingSetId = default(int?), int operationIndex = 0);

        /// <summary>
        /// Update the tracker tree of a project
        /// </summary>
        ApiResponse<JsonView> UpdateTrackerTreeWithHttpInfo(int projectId, List<TrackerTree> trackerTree, int? workingSetId = default(int?), int operationIndex = 0);
    }

    /// <summary>
    /// Represents a collection of asynchronous functions to interact with the API
    /// </summary>
    public interface ITrackerTreeApiAsync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        /// <summary>
        /// Get the tracker tree of a project
        /// </summary>
        System.Threading.Tasks.Task<List<TrackerTree>> ListTrackerTreeAsync(int projectId, int? workingSetId = default(int?), int? revision = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <summary>
        /// Get the tracker tree of a project
        /// </summary>
        System.Threading.Tasks.Task<ApiResponse<List<TrackerTree>>> ListTrackerTreeWithHttpInfoAsync(int projectId, int? workingSetId = default(int?), int? revision = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <summary>
        /// Update the tracker tree of a project
        /// </summary>
        System.Threading.Tasks.Task<JsonView> UpdateTrackerTreeAsync(int projectId, List<TrackerTree> trackerTree, int? workingSetId = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

        /// <summary>
        /// Update the tracker tree of a project
        /// </summary>
        System.Threading.Tasks.Task<ApiResponse<JsonView>> UpdateTrackerTreeWithHttpInfoAsync(int projectId, List<TrackerTree> trackerTree, int? workingSetId = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    }

    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface ITrackerTreeApi : ITrackerTreeApiSync, ITrackerTreeApiAsync
    {

    }
}

/*
 * Declares the working-set queries as a blocking interface and a task-based interface that mirror
 * each other member for member. Each operation is paired with a WithHttpInfo twin that returns the
 * ApiResponse wrapper. The calls move between entities in several directions: from a project to
 * its working sets, from a tracker to its working sets, and from a working set to its trackers or
 * its information. A mapping request leads to item mappings. Every lookup keyed by an int id also
 * takes an optional includeDeleted flag; only the mapping call, which takes a request object,
 * lacks it.
 */
using System.Collections.Generic;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// The blocking half, with five operation pairs. GetItemsMappingInWorkingSet is the only one
    /// that takes a request object instead of an id.
    /// </summary>
    public interface IWorkingSetApiSync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// No id parameter appears, so any selection of working set or items has to travel inside
        /// the WorkingSetItemsMappingRequest. The call returns a list of WorkingSetItemMapping.
        /// </summary>
        List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WorkingSetItemMapping> GetItemsMappingInWorkingSet(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WorkingSetItemsMappingRequest workingSetItemsMappingRequest, int operationIndex = 0);

        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WorkingSetItemMapping>> GetItemsMappingInWorkingSetWithHttpInfo(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WorkingSetItemsMappingRequest workingSetItemsMappingRequest, int operationIndex = 0);

        /// <summary>
        /// Goes from a tracker to TrackerWorkingSet entries. GetWorkingSetTrackers goes the
        /// opposite way, from a working set to WorkingSetTracker entries.
        /// </summary>
        List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerWorkingSet> GetTrackerWorkingSets(int trackerId, bool? includeDeleted = default, int operationIndex = 0);

        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerWorkingSet>> GetTrackerWorkingSetsWithHttpInfo(int trackerId, bool? includeDeleted = default, int operationIndex = 0);

        /// <summary>
        /// includeDeleted is a nullable bool that defaults to null, so the caller can pass true,
        /// false or leave it out. The same flag appears on the tracker and project listings.
        /// </summary>
        WorkingSetInformation GetWorkingSetInformation(int workingSetId, bool? includeDeleted = default, int operationIndex = 0);

        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WorkingSetInformation> GetWorkingSetInformationWithHttpInfo(int workingSetId, bool? includeDeleted = default, int operationIndex = 0);

        /// <summary>
        /// Returns WorkingSetTracker entries for one working set, keyed by the same workingSetId
        /// that GetWorkingSetInformation takes.
        /// </summary>
        List<WorkingSetTracker> GetWorkingSetTrackers(int workingSetId, bool? includeDeleted = default, int operationIndex = 0);

        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WorkingSetTracker>> GetWorkingSetTrackersWithHttpInfo(int workingSetId, bool? includeDeleted = default, int operationIndex = 0);

        /// <summary>
        /// Lists a project's working sets as WorkingSetMinimal entries. This is a separate type
        /// from the WorkingSetInformation returned for a single working set.
        /// </summary>
        List<WorkingSetMinimal> ListWorkingSetsOfProject(int projectId, bool? includeDeleted = default, int operationIndex = 0);

        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WorkingSetMinimal>> ListWorkingSetsOfProjectWithHttpInfo(int projectId, bool? includeDeleted = default, int operationIndex = 0);
        #endregion Synchronous Operations
    }

    /// <summary>
    /// The task-based half. Each member matches the sync member without the Async suffix and adds a
    /// CancellationToken as the final parameter, after operationIndex.
    /// </summary>
    public interface IWorkingSetApiAsync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Asynchronous Operations
        /// <summary>
        /// Positional callers pass the request, then operationIndex, then the token. Unlike the
        /// id-based members, this call has no includeDeleted parameter.
        /// </summary>
        System.Threading.Tasks.Task<List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WorkingSetItemMapping>> GetItemsMappingInWorkingSetAsync(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WorkingSetItemsMappingRequest workingSetItemsMappingRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WorkingSetItemMapping>>> GetItemsMappingInWorkingSetWithHttpInfoAsync(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WorkingSetItemsMappingRequest workingSetItemsMappingRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerWorkingSet>> GetTrackerWorkingSetsAsync(int trackerId, bool? includeDeleted = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerWorkingSet>>> GetTrackerWorkingSetsWithHttpInfoAsync(int trackerId, bool? includeDeleted = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WorkingSetInformation> GetWorkingSetInformationAsync(int workingSetId, bool? includeDeleted = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WorkingSetInformation>> GetWorkingSetInformationWithHttpInfoAsync(int workingSetId, bool? includeDeleted = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<List<WorkingSetTracker>> GetWorkingSetTrackersAsync(int workingSetId, bool? includeDeleted = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WorkingSetTracker>>> GetWorkingSetTrackersWithHttpInfoAsync(int workingSetId, bool? includeDeleted = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// includeDeleted comes before operationIndex, so a positional call that supplies
        /// operationIndex must also supply includeDeleted, which may be null.
        /// </summary>
        System.Threading.Tasks.Task<List<WorkingSetMinimal>> ListWorkingSetsOfProjectAsync(int projectId, bool? includeDeleted = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WorkingSetMinimal>>> ListWorkingSetsOfProjectWithHttpInfoAsync(int projectId, bool? includeDeleted = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);
        #endregion Asynchronous Operations
    }
}

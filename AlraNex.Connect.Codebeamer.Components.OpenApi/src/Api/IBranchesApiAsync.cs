using System;
using MelteBex.Components.Codebeamer.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

using System.Threading;
using System.Threading.Tasks;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IBranchesApiAsync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Asynchronous Operations
        /// <summary>
        /// Return a Tracker Item from a branch counterpart.
        /// </summary>
        /// <remarks>
        /// Returns details of a Tracker Item.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="sourceItemId">The ID of the source Tracker Item on the trunk.</param>
        /// <param name="branchId">The ID of the branch.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItem</returns>
        System.Threading.Tasks.Task<TrackerItem> GetTrackerItemOnBranchAsync(int sourceItemId, int branchId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Return a Tracker Item from a branch counterpart.
        /// </summary>
        /// <remarks>
        /// Returns details of a Tracker Item.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="sourceItemId">The ID of the source Tracker Item on the trunk.</param>
        /// <param name="branchId">The ID of the branch.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItem)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItem>> GetTrackerItemOnBranchWithHttpInfoAsync(int sourceItemId, int branchId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        #endregion Asynchronous Operations
    }
}

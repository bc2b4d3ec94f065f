using System;


using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of synchronous functions to interact with the API
    /// </summary>
    public interface IBranchesApiSync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        /// <summary>
        /// Get corresponding item on a branch.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="sourceItemId">ID of the item.</param>
        /// <param name="branchId">ID of the branch.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>TrackerItem</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem GetTrackerItemOnBranch(int sourceItemId, int branchId, int operationIndex = 0);

        /// <summary>
        /// Get corresponding item on a branch.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="sourceItemId">ID of the item.</param>
        /// <param name="branchId">ID of the branch.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of TrackerItem</returns>
        ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem> GetTrackerItemOnBranchWithHttpInfo(int sourceItemId, int branchId, int operationIndex = 0);
    }
}

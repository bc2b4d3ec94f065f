using System;

using System.Threading;

using System.Threading.Tasks;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IDeploymentApiAsync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        /// <summary>
        /// Export trackers and tracker items for deployment.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="exportForDeploymentRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of JobReference</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.JobReference> ExportForDeploymentAsync(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ExportForDeploymentRequest exportForDeploymentRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Export trackers and tracker items for deployment.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="exportForDeploymentRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (JobReference)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.JobReference>> ExportForDeploymentWithHttpInfoAsync(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ExportForDeploymentRequest exportForDeploymentRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Upload trackers and tracker items from zip file. The zip file will contain .json for export. Restrictions apply!
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="imports"></param>
        /// <param name="importTrackerHierarchy">Parent-child hierarchy will be imported. Requires &#39;contents&#39;. (optional, default to false)</param>
        /// <param name="password">Password for AES Encrypted ZIP file or JSON deployment file. (optional)</param>
        /// <param name="skipRefreshComputedFields">Skips the refresh of the computed fields to finish faster. This should be only used if the computed field value is written explicitely as part of the import. (optional, default to false)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of JobReference</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.JobReference> UploadDeploymentAsync(System.IO.Stream imports, bool? importTrackerHierarchy = default, string password = default, bool? skipRefreshComputedFields = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Upload trackers and tracker items from zip file. The zip file will contain .json for export. Restrictions apply!
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="imports"></param>
        /// <param name="importTrackerHierarchy">Parent-child hierarchy will be imported. Requires &#39;contents&#39;. (optional, default to false)</param>
        /// <param name="password">Password for AES Encrypted ZIP file or JSON deployment file. (optional)</param>
        /// <param name="skipRefreshComputedFields">Skips the refresh of the computed fields to finish faster. This should be only used if the computed field value is written explicitely as part of the import. (optional, default to false)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (JobReference)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.JobReference>> UploadDeploymentWithHttpInfoAsync(System.IO.Stream imports, bool? importTrackerHierarchy = default, string password = default, bool? skipRefreshComputedFields = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);
    }
}

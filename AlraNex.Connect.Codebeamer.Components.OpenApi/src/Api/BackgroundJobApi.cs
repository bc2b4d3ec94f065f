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
    public interface IBackgroundJobApiSync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Synchronous Operations
        /// <remarks>
        /// Returns details of the specified background job.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="jobId">ID of the job.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>BackgroundJob</returns>
        BackgroundJob GetBackgroundJob(int jobId, int operationIndex = 0);

        /// <remarks>
        /// Returns details of the specified background job.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="jobId">ID of the job.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of BackgroundJob</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<BackgroundJob> GetBackgroundJobWithHttpInfo(int jobId, int operationIndex = 0);
        /// <summary>
        /// Cascade update an external data container properties.
        /// </summary>
        /// <remarks>
        /// Request to update properties of an external data container, optionally cascading these changes to all descendants too.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>JobReference</returns>
        JobReference UpdateWorkingSet(WorkingSetUpdateRequest workingSetUpdateRequest, int operationIndex = 0);

        /// <summary>
        /// Cascade update an external data container properties.
        /// </summary>
        /// <remarks>
        /// Request to update properties of an external data container, optionally cascading these changes to all descendants too.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of JobReference</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<JobReference> UpdateWorkingSetWithHttpInfo(WorkingSetUpdateRequest workingSetUpdateRequest, int operationIndex = 0);
        #endregion Synchronous Operations
    }

    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IBackgroundJobApiAsync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Asynchronous Operations
        /// <remarks>
        /// Returns details of the specified background job.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="jobId">ID of the job.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of BackgroundJob</returns>
        System.Threading.Tasks.Task<BackgroundJob> GetBackgroundJobAsync(int jobId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <remarks>
        /// Returns details of the specified background job.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="jobId">ID of the job.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (BackgroundJob)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<BackgroundJob>> GetBackgroundJobWithHttpInfoAsync(int jobId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Cascade update an external data container properties.
        /// </summary>
        /// <remarks>
        /// Request to update properties of an external data container, optionally cascading these changes to all descendants too.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of JobReference</returns>
        System.Threading.Tasks.Task<JobReference> UpdateWorkingSetAsync(WorkingSetUpdateRequest workingSetUpdateRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Cascade update an external data container properties.
        /// </summary>
        /// <remarks>
        /// Request to update properties of an external data container, optionally cascading these changes to all descendants too.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (JobReference)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<JobReference>> UpdateWorkingSetWithHttpInfoAsync(WorkingSetUpdateRequest workingSetUpdateRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        #endregion Asynchronous Operations
    }
}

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
    public interface IExportApiAsync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        /// <summary>
        /// Batch collects the tracker item reviews for the tracker items requested.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="batchGetTrackerItemReviewsRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of List&lt;TrackerItemWithTrackerItemReviewsExport&gt;</returns>
        System.Threading.Tasks.Task<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemWithTrackerItemReviewsExport>> BatchGetTrackerItemReviewsAsync(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.BatchGetTrackerItemReviewsRequest batchGetTrackerItemReviewsRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Batch collects the tracker item reviews for the tracker items requested.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="batchGetTrackerItemReviewsRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (List&lt;TrackerItemWithTrackerItemReviewsExport&gt;)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemWithTrackerItemReviewsExport>>> BatchGetTrackerItemReviewsWithHttpInfoAsync(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.BatchGetTrackerItemReviewsRequest batchGetTrackerItemReviewsRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Export the tracker hierarchy under the selected project as a Word file. Only WordML or OOXML supported.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">id of the project</param>
        /// <param name="exportProject"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of System.IO.Stream</returns>
        System.Threading.Tasks.Task<System.IO.Stream> ExportAsync(int projectId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ExportProject exportProject, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Export the tracker hierarchy under the selected project as a Word file. Only WordML or OOXML supported.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">id of the project</param>
        /// <param name="exportProject"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (System.IO.Stream)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<System.IO.Stream>> ExportWithHttpInfoAsync(int projectId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ExportProject exportProject, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Export Tracker Items 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="exportToWordRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of JobReference</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.JobReference> ExportToWordAsync(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ExportToWordRequest exportToWordRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Export Tracker Items 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="exportToWordRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (JobReference)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.JobReference>> ExportToWordWithHttpInfoAsync(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ExportToWordRequest exportToWordRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Get all the requested tracker items.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerItemsRequest"></param>
        /// <param name="baselineId">ID of the tracker&#39;s baseline for restoring the historical state. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of List&lt;TrackerItem&gt;</returns>
        System.Threading.Tasks.Task<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem>> GetTrackerItemsAsync(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemsRequest trackerItemsRequest, int? baselineId = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Get all the requested tracker items.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerItemsRequest"></param>
        /// <param name="baselineId">ID of the tracker&#39;s baseline for restoring the historical state. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (List&lt;TrackerItem&gt;)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem>>> GetTrackerItemsWithHttpInfoAsync(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemsRequest trackerItemsRequest, int? baselineId = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);
    }
}

using System;


using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of synchronous functions to interact with the API
    /// </summary>
    public interface IExportApiSync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        /// <summary>
        /// Batch collects the tracker item reviews for the tracker items requested.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="batchGetTrackerItemReviewsRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>List&lt;TrackerItemWithTrackerItemReviewsExport&gt;</returns>
        System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemWithTrackerItemReviewsExport> BatchGetTrackerItemReviews(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.BatchGetTrackerItemReviewsRequest batchGetTrackerItemReviewsRequest, int operationIndex = 0);

        /// <summary>
        /// Batch collects the tracker item reviews for the tracker items requested.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="batchGetTrackerItemReviewsRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of List&lt;TrackerItemWithTrackerItemReviewsExport&gt;</returns>
        ApiResponse<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemWithTrackerItemReviewsExport>> BatchGetTrackerItemReviewsWithHttpInfo(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.BatchGetTrackerItemReviewsRequest batchGetTrackerItemReviewsRequest, int operationIndex = 0);
        /// <summary>
        /// Export the tracker hierarchy under the selected project as a Word file. Only WordML or OOXML supported.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">id of the project</param>
        /// <param name="exportProject"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>System.IO.Stream</returns>
        System.IO.Stream Export(int projectId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ExportProject exportProject, int operationIndex = 0);

        /// <summary>
        /// Export the tracker hierarchy under the selected project as a Word file. Only WordML or OOXML supported.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">id of the project</param>
        /// <param name="exportProject"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of System.IO.Stream</returns>
        ApiResponse<System.IO.Stream> ExportWithHttpInfo(int projectId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ExportProject exportProject, int operationIndex = 0);
        /// <summary>
        /// Export Tracker Items 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="exportToWordRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>JobReference</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Model.JobReference ExportToWord(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ExportToWordRequest exportToWordRequest, int operationIndex = 0);

        /// <summary>
        /// Export Tracker Items 
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="exportToWordRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of JobReference</returns>
        ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.JobReference> ExportToWordWithHttpInfo(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ExportToWordRequest exportToWordRequest, int operationIndex = 0);
        /// <summary>
        /// Get all the requested tracker items.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerItemsRequest"></param>
        /// <param name="baselineId">ID of the tracker&#39;s baseline for restoring the historical state. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>List&lt;TrackerItem&gt;</returns>
        System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem> GetTrackerItems(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemsRequest trackerItemsRequest, int? baselineId = default, int operationIndex = 0);

        /// <summary>
        /// Get all the requested tracker items.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="trackerItemsRequest"></param>
        /// <param name="baselineId">ID of the tracker&#39;s baseline for restoring the historical state. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of List&lt;TrackerItem&gt;</returns>
        ApiResponse<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem>> GetTrackerItemsWithHttpInfo(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemsRequest trackerItemsRequest, int? baselineId = default, int operationIndex = 0);
    }
}

using System.Collections.Generic;
using RestSharp;

using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial interface ITraceabilityApiSync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Query items for a level of traceability
        /// </summary>
        /// <remarks>
        /// Queries a list of traceability items from any level in a traceability tree All items created by this request are stateless and cannot be used as Codebeamer objects.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="traceabilityInitialLevelFilter"></param>
        /// <param name="pageSize"></param>
        /// <param name="pageNo"> (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>List&lt;TraceabilityItem&gt;</returns>
        List<TraceabilityItem> GetTraceabilityInitialItemIds(TraceabilityInitialLevelFilter traceabilityInitialLevelFilter, int? pageSize = default(int?), int? pageNo = default(int?), int operationIndex = 0);

        /// <summary>
        /// Query items for a level of traceability
        /// </summary>
        /// <remarks>
        /// Queries a list of traceability items from any level in a traceability tree All items created by this request are stateless and cannot be used as Codebeamer objects.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="traceabilityInitialLevelFilter"></param>
        /// <param name="pageSize"></param>
        /// <param name="pageNo"> (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of List&lt;TraceabilityItem&gt;</returns>
        ApiResponse<List<TraceabilityItem>> GetTraceabilityInitialItemIdsWithHttpInfo(TraceabilityInitialLevelFilter traceabilityInitialLevelFilter, int? pageSize = default(int?), int? pageNo = default(int?), int operationIndex = 0);
        /// <summary>
        /// Query traceability from any level
        /// </summary>
        /// <remarks>
        /// Queries the traceability from any level and the previously loaded parents/children will not be queried but the relation table data is filled.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="traceabilityLevelFilter"></param>
        /// <param name="itemsOnLevel"> (optional)</param>
        /// <param name="itemsFromPreviousItem"> (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>TraceabilityResult</returns>
        TraceabilityResult GetTraceabilityLevelItemIds(TraceabilityLevelFilter traceabilityLevelFilter, int? itemsOnLevel = default(int?), int? itemsFromPreviousItem = default(int?), int operationIndex = 0);

        /// <summary>
        /// Query traceability from any level
        /// </summary>
        /// <remarks>
        /// Queries the traceability from any level and the previously loaded parents/children will not be queried but the relation table data is filled.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="traceabilityLevelFilter"></param>
        /// <param name="itemsOnLevel"> (optional)</param>
        /// <param name="itemsFromPreviousItem"> (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of TraceabilityResult</returns>
        ApiResponse<TraceabilityResult> GetTraceabilityLevelItemIdsWithHttpInfo(TraceabilityLevelFilter traceabilityLevelFilter, int? itemsOnLevel = default(int?), int? itemsFromPreviousItem = default(int?), int operationIndex = 0);
        #endregion Synchronous Operations
    }
}

using System.Collections.Generic;
using RestSharp;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial interface ITraceabilityApiAsync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Asynchronous Operations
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
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of List&lt;TraceabilityItem&gt;</returns>
        System.Threading.Tasks.Task<List<TraceabilityItem>> GetTraceabilityInitialItemIdsAsync(TraceabilityInitialLevelFilter traceabilityInitialLevelFilter, int? pageSize = default(int?), int? pageNo = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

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
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (List&lt;TraceabilityItem&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<TraceabilityItem>>> GetTraceabilityInitialItemIdsWithHttpInfoAsync(TraceabilityInitialLevelFilter traceabilityInitialLevelFilter, int? pageSize = default(int?), int? pageNo = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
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
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TraceabilityResult</returns>
        System.Threading.Tasks.Task<TraceabilityResult> GetTraceabilityLevelItemIdsAsync(TraceabilityLevelFilter traceabilityLevelFilter, int? itemsOnLevel = default(int?), int? itemsFromPreviousItem = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));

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
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TraceabilityResult)</returns>
        System.Threading.Tasks.Task<ApiResponse<TraceabilityResult>> GetTraceabilityLevelItemIdsWithHttpInfoAsync(TraceabilityLevelFilter traceabilityLevelFilter, int? itemsOnLevel = default(int?), int? itemsFromPreviousItem = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        #endregion Asynchronous Operations
    }
}

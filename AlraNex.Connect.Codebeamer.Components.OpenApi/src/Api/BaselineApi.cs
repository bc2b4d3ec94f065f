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
    public interface IBaselineApiSync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Creates a new Baseline of a Tracker.
        /// </summary>
        /// <remarks>
        /// Return the created Baseline entity (or the BackgroundJob entity if the creation process has been dispatched to a background job).
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>Baseline</returns>
        Baseline CreateBaseline(CreateBaselineRequest createBaselineRequest, int operationIndex = 0);

        /// <summary>
        /// Creates a new Baseline of a Tracker.
        /// </summary>
        /// <remarks>
        /// Return the created Baseline entity (or the BackgroundJob entity if the creation process has been dispatched to a background job).
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of Baseline</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Baseline> CreateBaselineWithHttpInfo(CreateBaselineRequest createBaselineRequest, int operationIndex = 0);
        #endregion Synchronous Operations
    }

    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IBaselineApiAsync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Asynchronous Operations
        /// <summary>
        /// Creates a new Baseline of a Tracker.
        /// </summary>
        /// <remarks>
        /// Return the created Baseline entity (or the BackgroundJob entity if the creation process has been dispatched to a background job).
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of Baseline</returns>
        System.Threading.Tasks.Task<Baseline> CreateBaselineAsync(CreateBaselineRequest createBaselineRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Creates a new Baseline of a Tracker.
        /// </summary>
        /// <remarks>
        /// Return the created Baseline entity (or the BackgroundJob entity if the creation process has been dispatched to a background job).
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (Baseline)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Baseline>> CreateBaselineWithHttpInfoAsync(CreateBaselineRequest createBaselineRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        #endregion Asynchronous Operations
    }
}

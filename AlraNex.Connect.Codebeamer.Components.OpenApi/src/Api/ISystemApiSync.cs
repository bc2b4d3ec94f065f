using RestSharp;

using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial interface ISystemApiSync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Returns the current system status
        /// </summary>
        /// <remarks>
        /// Returns the Codebeamer build information as well as the maintenance status.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>SystemStatus</returns>
        SystemStatus GetSystemStatus(int operationIndex = 0);

        /// <summary>
        /// Returns the current system status
        /// </summary>
        /// <remarks>
        /// Returns the Codebeamer build information as well as the maintenance status.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of SystemStatus</returns>
        ApiResponse<SystemStatus> GetSystemStatusWithHttpInfo(int operationIndex = 0);
        /// <summary>
        /// Set maintenance mode
        /// </summary>
        /// <remarks>
        /// Sets maintenance mode to ON/OFF and length. Available to system admins only.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="maintenanceMode"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>SystemStatus</returns>
        SystemStatus SetSystemStatus(MaintenanceMode maintenanceMode, int operationIndex = 0);

        /// <summary>
        /// Set maintenance mode
        /// </summary>
        /// <remarks>
        /// Sets maintenance mode to ON/OFF and length. Available to system admins only.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="maintenanceMode"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of SystemStatus</returns>
        ApiResponse<SystemStatus> SetSystemStatusWithHttpInfo(MaintenanceMode maintenanceMode, int operationIndex = 0);
        #endregion Synchronous Operations
    }
}

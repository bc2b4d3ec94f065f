using System.Collections.Generic;
using RestSharp;

using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial interface IRoleApiSync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Get details about a specefic role in the system
        /// </summary>
        /// <remarks>
        /// Gets information about a role specified by role ID
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="roleId"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>Role</returns>
        Role GetRole(int roleId, int operationIndex = 0);

        /// <summary>
        /// Get details about a specefic role in the system
        /// </summary>
        /// <remarks>
        /// Gets information about a role specified by role ID
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="roleId"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of Role</returns>
        ApiResponse<Role> GetRoleWithHttpInfo(int roleId, int operationIndex = 0);
        /// <summary>
        /// Returns all roles known to the system.
        /// </summary>
        /// <remarks>
        /// Gets a list that contains references to all roles in this Codebeamer instance.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>List&lt;RoleReference&gt;</returns>
        List<RoleReference> GetRoles(int operationIndex = 0);

        /// <summary>
        /// Returns all roles known to the system.
        /// </summary>
        /// <remarks>
        /// Gets a list that contains references to all roles in this Codebeamer instance.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of List&lt;RoleReference&gt;</returns>
        ApiResponse<List<RoleReference>> GetRolesWithHttpInfo(int operationIndex = 0);
        #endregion Synchronous Operations
    }
}

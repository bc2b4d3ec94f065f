using System;


using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of synchronous functions to interact with the API
    /// </summary>
    public interface IGroupApiSync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        /// <summary>
        /// Get details of a group by id
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="groupId"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>UserGroup</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Model.UserGroup GetGroup(int groupId, int operationIndex = 0);

        /// <summary>
        /// Get details of a group by id
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="groupId"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of UserGroup</returns>
        ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.UserGroup> GetGroupWithHttpInfo(int groupId, int operationIndex = 0);
        /// <summary>
        /// Get the members of a group
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="groupId"></param>
        /// <param name="page"></param>
        /// <param name="pageSize"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>UserReferenceSearchResult</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Model.UserReferenceSearchResult GetGroupMembers(int groupId, int? page = default, int? pageSize = default, int operationIndex = 0);

        /// <summary>
        /// Get the members of a group
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="groupId"></param>
        /// <param name="page"></param>
        /// <param name="pageSize"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of UserReferenceSearchResult</returns>
        ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.UserReferenceSearchResult> GetGroupMembersWithHttpInfo(int groupId, int? page = default, int? pageSize = default, int operationIndex = 0);
        /// <summary>
        /// Get the available groups that the current user belongs to.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>List&lt;UserGroupReference&gt;</returns>
        System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.UserGroupReference> GetGroups(int operationIndex = 0);

        /// <summary>
        /// Get the available groups that the current user belongs to.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of List&lt;UserGroupReference&gt;</returns>
        ApiResponse<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.UserGroupReference>> GetGroupsWithHttpInfo(int operationIndex = 0);
    }
}

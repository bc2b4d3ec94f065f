using System;
using MelteBex.Components.Codebeamer.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IAssociationApiSync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Create a new Association
        /// </summary>
        /// <remarks>
        /// Returns the created entity.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="association">The Association to create.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>Association</returns>
        Association CreateAssociation(Association association, int operationIndex = 0);

        /// <summary>
        /// Create a new Association
        /// </summary>
        /// <remarks>
        /// Returns the created entity.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="association">The Association to create.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of Association</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Association> CreateAssociationWithHttpInfo(Association association, int operationIndex = 0);
        /// <summary>
        /// Remove a Association.
        /// </summary>
        /// <remarks>
        /// Removes an entity that is not in use.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="associationId">ID of the Association to remove.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        void DeleteAssociation(int associationId, int operationIndex = 0);

        /// <summary>
        /// Remove a Association.
        /// </summary>
        /// <remarks>
        /// Removes an entity that is not in use.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="associationId">ID of the Association to remove.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of Object(void)</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Object> DeleteAssociationWithHttpInfo(int associationId, int operationIndex = 0);
        /// <summary>
        /// Return a Association.
        /// </summary>
        /// <remarks>
        /// Returns details of a Association.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="associationId">The ID of the Association to be returned.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>Association</returns>
        Association GetAssociation(int associationId, int operationIndex = 0);

        /// <summary>
        /// Return a Association.
        /// </summary>
        /// <remarks>
        /// Returns details of a Association.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="associationId">The ID of the Association to be returned.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of Association</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Association> GetAssociationWithHttpInfo(int associationId, int operationIndex = 0);
        /// <summary>
        /// Returns version history details of an Association
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="associationId">ID of the Association to be returned.</param>
        /// <param name="page">Result page index number. (optional)</param>
        /// <param name="pageSize">Number of return entities per page (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ArtifactRevisionSearchResult</returns>
        ArtifactRevisionSearchResult GetAssociationHistory(int associationId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0);

        /// <summary>
        /// Returns version history details of an Association
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="associationId">ID of the Association to be returned.</param>
        /// <param name="page">Result page index number. (optional)</param>
        /// <param name="pageSize">Number of return entities per page (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of ArtifactRevisionSearchResult</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<ArtifactRevisionSearchResult> GetAssociationHistoryWithHttpInfo(int associationId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0);
        /// <summary>
        /// Return a AssociationType.
        /// </summary>
        /// <remarks>
        /// Returns details of a AssociationType.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="associationTypeId">The ID of the AssociationType to be returned.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>AssociationType</returns>
        AssociationType GetAssociationType(int associationTypeId, int operationIndex = 0);

        /// <summary>
        /// Return a AssociationType.
        /// </summary>
        /// <remarks>
        /// Returns details of a AssociationType.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="associationTypeId">The ID of the AssociationType to be returned.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of AssociationType</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AssociationType> GetAssociationTypeWithHttpInfo(int associationTypeId, int operationIndex = 0);
        /// <summary>
        /// Retrieves all available AssociationTypes.
        /// </summary>
        /// <remarks>
        /// Returns a full list of available AssociationTypes.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>List&lt;AssociationType&gt;</returns>
        List<AssociationType> GetAvailableAssociationTypes(int operationIndex = 0);

        /// <summary>
        /// Retrieves all available AssociationTypes.
        /// </summary>
        /// <remarks>
        /// Returns a full list of available AssociationTypes.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of List&lt;AssociationType&gt;</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<AssociationType>> GetAvailableAssociationTypesWithHttpInfo(int operationIndex = 0);
        /// <summary>
        /// Updates an Association.
        /// </summary>
        /// <remarks>
        /// Returns the created or updated entity.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="associationId">The ID of the Association to update.</param>
        /// <param name="association">The Association to update.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>Association</returns>
        Association UpdateAssociation(int associationId, Association association, int operationIndex = 0);

        /// <summary>
        /// Updates an Association.
        /// </summary>
        /// <remarks>
        /// Returns the created or updated entity.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="associationId">The ID of the Association to update.</param>
        /// <param name="association">The Association to update.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of Association</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Association> UpdateAssociationWithHttpInfo(int associationId, Association association, int operationIndex = 0);
        #endregion Synchronous Operations
    }

    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IAssociationApiAsync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Asynchronous Operations
        /// <summary>
        /// Create a new Association
        /// </summary>
        /// <remarks>
        /// Returns the created entity.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="association">The Association to create.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of Association</returns>
        System.Threading.Tasks.Task<Association> CreateAssociationAsync(Association association, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Create a new Association
        /// </summary>
        /// <remarks>
        /// Returns the created entity.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="association">The Association to create.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (Association)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Association>> CreateAssociationWithHttpInfoAsync(Association association, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Remove a Association.
        /// </summary>
        /// <remarks>
        /// Removes an entity that is not in use.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="associationId">ID of the Association to remove.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task DeleteAssociationAsync(int associationId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Remove a Association.
        /// </summary>
        /// <remarks>
        /// Removes an entity that is not in use.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="associationId">ID of the Association to remove.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Object>> DeleteAssociationWithHttpInfoAsync(int associationId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Return a Association.
        /// </summary>
        /// <remarks>
        /// Returns details of a Association.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="associationId">The ID of the Association to be returned.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of Association</returns>
        System.Threading.Tasks.Task<Association> GetAssociationAsync(int associationId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Return a Association.
        /// </summary>
        /// <remarks>
        /// Returns details of a Association.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="associationId">The ID of the Association to be returned.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (Association)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Association>> GetAssociationWithHttpInfoAsync(int associationId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Returns version history details of an Association
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="associationId">ID of the Association to be returned.</param>
        /// <param name="page">Result page index number. (optional)</param>
        /// <param name="pageSize">Number of return entities per page (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ArtifactRevisionSearchResult</returns>
        System.Threading.Tasks.Task<ArtifactRevisionSearchResult> GetAssociationHistoryAsync(int associationId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Returns version history details of an Association
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="associationId">ID of the Association to be returned.</param>
        /// <param name="page">Result page index number. (optional)</param>
        /// <param name="pageSize">Number of return entities per page (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (ArtifactRevisionSearchResult)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<ArtifactRevisionSearchResult>> GetAssociationHistoryWithHttpInfoAsync(int associationId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Return a AssociationType.
        /// </summary>
        /// <remarks>
        /// Returns details of a AssociationType.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="associationTypeId">The ID of the AssociationType to be returned.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of AssociationType</returns>
        System.Threading.Tasks.Task<AssociationType> GetAssociationTypeAsync(int associationTypeId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Return a AssociationType.
        /// </summary>
        /// <remarks>
        /// Returns details of a AssociationType.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="associationTypeId">The ID of the AssociationType to be returned.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (AssociationType)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AssociationType>> GetAssociationTypeWithHttpInfoAsync(int associationTypeId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Retrieves all available AssociationTypes.
        /// </summary>
        /// <remarks>
        /// Returns a full list of available AssociationTypes.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of List&lt;AssociationType&gt;</returns>
        System.Threading.Tasks.Task<List<AssociationType>> GetAvailableAssociationTypesAsync(int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Retrieves all available AssociationTypes.
        /// </summary>
        /// <remarks>
        /// Returns a full list of available AssociationTypes.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (List&lt;AssociationType&gt;)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<AssociationType>>> GetAvailableAssociationTypesWithHttpInfoAsync(int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Updates an Association.
        /// </summary>
        /// <remarks>
        /// Returns the created or updated entity.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="associationId">The ID of the Association to update.</param>
        /// <param name="association">The Association to update.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of Association</returns>
        System.Threading.Tasks.Task<Association> UpdateAssociationAsync(int associationId, Association association, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Updates an Association.
        /// </summary>
        /// <remarks>
        /// Returns the created or updated entity.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="associationId">The ID of the Association to update.</param>
        /// <param name="association">The Association to update.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (Association)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Association>> UpdateAssociationWithHttpInfoAsync(int associationId, Association association, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        #endregion Asynchronous Operations
    }
}

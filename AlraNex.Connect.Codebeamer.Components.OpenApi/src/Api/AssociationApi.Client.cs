using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Common.Authentication.Api;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial interface IAssociationApi : IAssociationApiSync, IAssociationApiAsync
    {

    }

    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial class AssociationApi : ApiAccessorBase, IAssociationApi
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AssociationApi"/> class from the connection values of an authentication provider.
        /// </summary>
        public AssociationApi(IOpenApiConfiguration configuration) : base(configuration)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AssociationApi"/> class using a Configuration object and client instance.
        /// </summary>
        public AssociationApi(MelteBex.Components.Codebeamer.OpenApi.Client.ISynchronousClient client, MelteBex.Components.Codebeamer.OpenApi.Client.IAsynchronousClient asyncClient, IReadableConfiguration configuration)
            : base(client, asyncClient, configuration)
        {
        }

        /// <summary>
        /// CreateAssociation
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public Association CreateAssociation(Association association, int operationIndex = 0)
        {
            return CreateAssociationWithHttpInfo(association, operationIndex).Data;
        }

        /// <summary>
        /// CreateAssociation
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Association> CreateAssociationWithHttpInfo(Association association, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Post<Association>("/v3/associations", CreateAssociationRequestOptions(association, operationIndex), this.Configuration);
            return Checked("CreateAssociation", localVarResponse);
        }

        /// <summary>
        /// CreateAssociation
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<Association> CreateAssociationAsync(Association association, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            return (await CreateAssociationWithHttpInfoAsync(association, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// CreateAssociation
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Association>> CreateAssociationWithHttpInfoAsync(Association association, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PostAsync<Association>("/v3/associations", CreateAssociationRequestOptions(association, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            return Checked("CreateAssociation", localVarResponse);
        }

        /// <summary>
        /// Request options of CreateAssociation: /v3/associations
        /// </summary>
        private RequestOptions CreateAssociationRequestOptions(Association association, int operationIndex)
        {
            Require(association, "association", "AssociationApi->CreateAssociation");
            var localVarRequestOptions = NewRequestOptions(new string[] { "application/json" }, "AssociationApi.CreateAssociation", operationIndex);
            localVarRequestOptions.Data = association;
            return localVarRequestOptions;
        }

        /// <summary>
        /// DeleteAssociation
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public void DeleteAssociation(int associationId, int operationIndex = 0)
        {
            DeleteAssociationWithHttpInfo(associationId, operationIndex);
        }

        /// <summary>
        /// DeleteAssociation
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Object> DeleteAssociationWithHttpInfo(int associationId, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Delete<Object>("/v3/associations/{associationId}", DeleteAssociationRequestOptions(associationId, operationIndex), this.Configuration);
            return Checked("DeleteAssociation", localVarResponse);
        }

        /// <summary>
        /// DeleteAssociation
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task DeleteAssociationAsync(int associationId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            await DeleteAssociationWithHttpInfoAsync(associationId, operationIndex, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// DeleteAssociation
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Object>> DeleteAssociationWithHttpInfoAsync(int associationId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.DeleteAsync<Object>("/v3/associations/{associationId}", DeleteAssociationRequestOptions(associationId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            return Checked("DeleteAssociation", localVarResponse);
        }

        /// <summary>
        /// Request options of DeleteAssociation: /v3/associations/{associationId}
        /// </summary>
        private RequestOptions DeleteAssociationRequestOptions(int associationId, int operationIndex)
        {
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "AssociationApi.DeleteAssociation", operationIndex);
            localVarRequestOptions.PathParameters.Add("associationId", ClientUtils.ParameterToString(associationId)); // path parameter
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetAssociation
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public Association GetAssociation(int associationId, int operationIndex = 0)
        {
            return GetAssociationWithHttpInfo(associationId, operationIndex).Data;
        }

        /// <summary>
        /// GetAssociation
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Association> GetAssociationWithHttpInfo(int associationId, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<Association>("/v3/associations/{associationId}", GetAssociationRequestOptions(associationId, operationIndex), this.Configuration);
            return Checked("GetAssociation", localVarResponse);
        }

        /// <summary>
        /// GetAssociation
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<Association> GetAssociationAsync(int associationId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            return (await GetAssociationWithHttpInfoAsync(associationId, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetAssociation
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Association>> GetAssociationWithHttpInfoAsync(int associationId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<Association>("/v3/associations/{associationId}", GetAssociationRequestOptions(associationId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            return Checked("GetAssociation", localVarResponse);
        }

        /// <summary>
        /// Request options of GetAssociation: /v3/associations/{associationId}
        /// </summary>
        private RequestOptions GetAssociationRequestOptions(int associationId, int operationIndex)
        {
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "AssociationApi.GetAssociation", operationIndex);
            localVarRequestOptions.PathParameters.Add("associationId", ClientUtils.ParameterToString(associationId)); // path parameter
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetAssociationHistory
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ArtifactRevisionSearchResult GetAssociationHistory(int associationId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0)
        {
            return GetAssociationHistoryWithHttpInfo(associationId, page, pageSize, operationIndex).Data;
        }

        /// <summary>
        /// GetAssociationHistory
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<ArtifactRevisionSearchResult> GetAssociationHistoryWithHttpInfo(int associationId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<ArtifactRevisionSearchResult>("/v3/associations/{associationId}/history", GetAssociationHistoryRequestOptions(associationId, page, pageSize, operationIndex), this.Configuration);
            return Checked("GetAssociationHistory", localVarResponse);
        }

        /// <summary>
        /// GetAssociationHistory
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<ArtifactRevisionSearchResult> GetAssociationHistoryAsync(int associationId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            return (await GetAssociationHistoryWithHttpInfoAsync(associationId, page, pageSize, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetAssociationHistory
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<ArtifactRevisionSearchResult>> GetAssociationHistoryWithHttpInfoAsync(int associationId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<ArtifactRevisionSearchResult>("/v3/associations/{associationId}/history", GetAssociationHistoryRequestOptions(associationId, page, pageSize, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            return Checked("GetAssociationHistory", localVarResponse);
        }

        /// <summary>
        /// Request options of GetAssociationHistory: /v3/associations/{associationId}/history
        /// </summary>
        private RequestOptions GetAssociationHistoryRequestOptions(int associationId, int? page, int? pageSize, int operationIndex)
        {
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "AssociationApi.GetAssociationHistory", operationIndex);
            localVarRequestOptions.PathParameters.Add("associationId", ClientUtils.ParameterToString(associationId)); // path parameter
            if (page != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "page", page));
            if (pageSize != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "pageSize", pageSize));
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetAssociationType
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AssociationType GetAssociationType(int associationTypeId, int operationIndex = 0)
        {
            return GetAssociationTypeWithHttpInfo(associationTypeId, operationIndex).Data;
        }

        /// <summary>
        /// GetAssociationType
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AssociationType> GetAssociationTypeWithHttpInfo(int associationTypeId, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<AssociationType>("/v3/associations/types/{associationTypeId}", GetAssociationTypeRequestOptions(associationTypeId, operationIndex), this.Configuration);
            return Checked("GetAssociationType", localVarResponse);
        }

        /// <summary>
        /// GetAssociationType
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AssociationType> GetAssociationTypeAsync(int associationTypeId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            return (await GetAssociationTypeWithHttpInfoAsync(associationTypeId, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetAssociationType
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AssociationType>> GetAssociationTypeWithHttpInfoAsync(int associationTypeId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<AssociationType>("/v3/associations/types/{associationTypeId}", GetAssociationTypeRequestOptions(associationTypeId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            return Checked("GetAssociationType", localVarResponse);
        }

        /// <summary>
        /// Request options of GetAssociationType: /v3/associations/types/{associationTypeId}
        /// </summary>
        private RequestOptions GetAssociationTypeRequestOptions(int associationTypeId, int operationIndex)
        {
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "AssociationApi.GetAssociationType", operationIndex);
            localVarRequestOptions.PathParameters.Add("associationTypeId", ClientUtils.ParameterToString(associationTypeId)); // path parameter
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetAvailableAssociationTypes
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public List<AssociationType> GetAvailableAssociationTypes(int operationIndex = 0)
        {
            return GetAvailableAssociationTypesWithHttpInfo(operationIndex).Data;
        }

        /// <summary>
        /// GetAvailableAssociationTypes
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<AssociationType>> GetAvailableAssociationTypesWithHttpInfo(int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<List<AssociationType>>("/v3/associations/types", GetAvailableAssociationTypesRequestOptions(operationIndex), this.Configuration);
            return Checked("GetAvailableAssociationTypes", localVarResponse);
        }

        /// <summary>
        /// GetAvailableAssociationTypes
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<List<AssociationType>> GetAvailableAssociationTypesAsync(int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            return (await GetAvailableAssociationTypesWithHttpInfoAsync(operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetAvailableAssociationTypes
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<AssociationType>>> GetAvailableAssociationTypesWithHttpInfoAsync(int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<List<AssociationType>>("/v3/associations/types", GetAvailableAssociationTypesRequestOptions(operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            return Checked("GetAvailableAssociationTypes", localVarResponse);
        }

        /// <summary>
        /// Request options of GetAvailableAssociationTypes: /v3/associations/types
        /// </summary>
        private RequestOptions GetAvailableAssociationTypesRequestOptions(int operationIndex)
        {
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "AssociationApi.GetAvailableAssociationTypes", operationIndex);
            return localVarRequestOptions;
        }

        /// <summary>
        /// UpdateAssociation
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public Association UpdateAssociation(int associationId, Association association, int operationIndex = 0)
        {
            return UpdateAssociationWithHttpInfo(associationId, association, operationIndex).Data;
        }

        /// <summary>
        /// UpdateAssociation
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Association> UpdateAssociationWithHttpInfo(int associationId, Association association, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Put<Association>("/v3/associations/{associationId}", UpdateAssociationRequestOptions(associationId, association, operationIndex), this.Configuration);
            return Checked("UpdateAssociation", localVarResponse);
        }

        /// <summary>
        /// UpdateAssociation
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<Association> UpdateAssociationAsync(int associationId, Association association, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            return (await UpdateAssociationWithHttpInfoAsync(associationId, association, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// UpdateAssociation
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Association>> UpdateAssociationWithHttpInfoAsync(int associationId, Association association, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PutAsync<Association>("/v3/associations/{associationId}", UpdateAssociationRequestOptions(associationId, association, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            return Checked("UpdateAssociation", localVarResponse);
        }

        /// <summary>
        /// Request options of UpdateAssociation: /v3/associations/{associationId}
        /// </summary>
        private RequestOptions UpdateAssociationRequestOptions(int associationId, Association association, int operationIndex)
        {
            Require(association, "association", "AssociationApi->UpdateAssociation");
            var localVarRequestOptions = NewRequestOptions(new string[] { "application/json" }, "AssociationApi.UpdateAssociation", operationIndex);
            localVarRequestOptions.PathParameters.Add("associationId", ClientUtils.ParameterToString(associationId)); // path parameter
            localVarRequestOptions.Data = association;
            return localVarRequestOptions;
        }
    }
}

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
    public partial interface ITrackerApi : ITrackerApiSync, ITrackerApiAsync
    {

    }

    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial class TrackerApi : ApiAccessorBase, ITrackerApi
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TrackerApi"/> class from the connection values of an authentication provider.
        /// </summary>
        public TrackerApi(IOpenApiConfiguration configuration) : base(configuration)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackerApi"/> class using a Configuration object and client instance.
        /// </summary>
        public TrackerApi(MelteBex.Components.Codebeamer.OpenApi.Client.ISynchronousClient client, MelteBex.Components.Codebeamer.OpenApi.Client.IAsynchronousClient asyncClient, IReadableConfiguration configuration)
            : base(client, asyncClient, configuration)
        {
        }

        /// <summary>
        /// DeleteTracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public void DeleteTracker(int trackerId, int operationIndex = 0)
        {
            DeleteTrackerWithHttpInfo(trackerId, operationIndex);
        }

        /// <summary>
        /// DeleteTracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<object> DeleteTrackerWithHttpInfo(int trackerId, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Delete<object>("/v3/trackers/{trackerId}", DeleteTrackerRequestOptions(trackerId, operationIndex), this.Configuration);
            return Checked("DeleteTracker", localVarResponse);
        }

        /// <summary>
        /// DeleteTracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task DeleteTrackerAsync(int trackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            await DeleteTrackerWithHttpInfoAsync(trackerId, operationIndex, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// DeleteTracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<object>> DeleteTrackerWithHttpInfoAsync(int trackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.DeleteAsync<object>("/v3/trackers/{trackerId}", DeleteTrackerRequestOptions(trackerId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            return Checked("DeleteTracker", localVarResponse);
        }

        /// <summary>
        /// Request options of DeleteTracker: /v3/trackers/{trackerId}
        /// </summary>
        private RequestOptions DeleteTrackerRequestOptions(int trackerId, int operationIndex)
        {
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerApi.DeleteTracker", operationIndex);
            localVarRequestOptions.PathParameters.Add("trackerId", ClientUtils.ParameterToString(trackerId)); // path parameter
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetChoiceOption
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ChoiceOptionReference GetChoiceOption(int trackerId, int fieldId, int optionId, int operationIndex = 0)
        {
            return GetChoiceOptionWithHttpInfo(trackerId, fieldId, optionId, operationIndex).Data;
        }

        /// <summary>
        /// GetChoiceOption
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<ChoiceOptionReference> GetChoiceOptionWithHttpInfo(int trackerId, int fieldId, int optionId, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<ChoiceOptionReference>("/v3/trackers/{trackerId}/fields/{fieldId}/options/{optionId}", GetChoiceOptionRequestOptions(trackerId, fieldId, optionId, operationIndex), this.Configuration);
            return Checked("GetChoiceOption", localVarResponse);
        }

        /// <summary>
        /// GetChoiceOption
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ChoiceOptionReference> GetChoiceOptionAsync(int trackerId, int fieldId, int optionId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            return (await GetChoiceOptionWithHttpInfoAsync(trackerId, fieldId, optionId, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetChoiceOption
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ChoiceOptionReference>> GetChoiceOptionWithHttpInfoAsync(int trackerId, int fieldId, int optionId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<ChoiceOptionReference>("/v3/trackers/{trackerId}/fields/{fieldId}/options/{optionId}", GetChoiceOptionRequestOptions(trackerId, fieldId, optionId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            return Checked("GetChoiceOption", localVarResponse);
        }

        /// <summary>
        /// Request options of GetChoiceOption: /v3/trackers/{trackerId}/fields/{fieldId}/options/{optionId}
        /// </summary>
        private RequestOptions GetChoiceOptionRequestOptions(int trackerId, int fieldId, int optionId, int operationIndex)
        {
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerApi.GetChoiceOption", operationIndex);
            localVarRequestOptions.PathParameters.Add("trackerId", ClientUtils.ParameterToString(trackerId)); // path parameter
            localVarRequestOptions.PathParameters.Add("fieldId", ClientUtils.ParameterToString(fieldId)); // path parameter
            localVarRequestOptions.PathParameters.Add("optionId", ClientUtils.ParameterToString(optionId)); // path parameter
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetItemsByTracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public TrackerItemReferenceSearchResult GetItemsByTracker(int trackerId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0)
        {
            return GetItemsByTrackerWithHttpInfo(trackerId, page, pageSize, operationIndex).Data;
        }

        /// <summary>
        /// GetItemsByTracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerItemReferenceSearchResult> GetItemsByTrackerWithHttpInfo(int trackerId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<TrackerItemReferenceSearchResult>("/v3/trackers/{trackerId}/items", GetItemsByTrackerRequestOptions(trackerId, page, pageSize, operationIndex), this.Configuration);
            return Checked("GetItemsByTracker", localVarResponse);
        }

        /// <summary>
        /// GetItemsByTracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemReferenceSearchResult> GetItemsByTrackerAsync(int trackerId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            return (await GetItemsByTrackerWithHttpInfoAsync(trackerId, page, pageSize, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetItemsByTracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItemReferenceSearchResult>> GetItemsByTrackerWithHttpInfoAsync(int trackerId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<TrackerItemReferenceSearchResult>("/v3/trackers/{trackerId}/items", GetItemsByTrackerRequestOptions(trackerId, page, pageSize, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            return Checked("GetItemsByTracker", localVarResponse);
        }

        /// <summary>
        /// Request options of GetItemsByTracker: /v3/trackers/{trackerId}/items
        /// </summary>
        private RequestOptions GetItemsByTrackerRequestOptions(int trackerId, int? page, int? pageSize, int operationIndex)
        {
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerApi.GetItemsByTracker", operationIndex);
            localVarRequestOptions.PathParameters.Add("trackerId", ClientUtils.ParameterToString(trackerId)); // path parameter
            if (page != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "page", page));
            if (pageSize != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "pageSize", pageSize));
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetTracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public Tracker GetTracker(int trackerId, int operationIndex = 0)
        {
            return GetTrackerWithHttpInfo(trackerId, operationIndex).Data;
        }

        /// <summary>
        /// GetTracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Tracker> GetTrackerWithHttpInfo(int trackerId, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<Tracker>("/v3/trackers/{trackerId}", GetTrackerRequestOptions(trackerId, operationIndex), this.Configuration);
            return Checked("GetTracker", localVarResponse);
        }

        /// <summary>
        /// GetTracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Tracker> GetTrackerAsync(int trackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            return (await GetTrackerWithHttpInfoAsync(trackerId, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetTracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Tracker>> GetTrackerWithHttpInfoAsync(int trackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<Tracker>("/v3/trackers/{trackerId}", GetTrackerRequestOptions(trackerId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            return Checked("GetTracker", localVarResponse);
        }

        /// <summary>
        /// Request options of GetTracker: /v3/trackers/{trackerId}
        /// </summary>
        private RequestOptions GetTrackerRequestOptions(int trackerId, int operationIndex)
        {
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerApi.GetTracker", operationIndex);
            localVarRequestOptions.PathParameters.Add("trackerId", ClientUtils.ParameterToString(trackerId)); // path parameter
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetTrackerBaselines
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ReferenceSearchResult GetTrackerBaselines(int trackerId, int operationIndex = 0)
        {
            return GetTrackerBaselinesWithHttpInfo(trackerId, operationIndex).Data;
        }

        /// <summary>
        /// GetTrackerBaselines
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<ReferenceSearchResult> GetTrackerBaselinesWithHttpInfo(int trackerId, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<ReferenceSearchResult>("/v3/trackers/{trackerId}/baselines", GetTrackerBaselinesRequestOptions(trackerId, operationIndex), this.Configuration);
            return Checked("GetTrackerBaselines", localVarResponse);
        }

        /// <summary>
        /// GetTrackerBaselines
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ReferenceSearchResult> GetTrackerBaselinesAsync(int trackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            return (await GetTrackerBaselinesWithHttpInfoAsync(trackerId, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetTrackerBaselines
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ReferenceSearchResult>> GetTrackerBaselinesWithHttpInfoAsync(int trackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<ReferenceSearchResult>("/v3/trackers/{trackerId}/baselines", GetTrackerBaselinesRequestOptions(trackerId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            return Checked("GetTrackerBaselines", localVarResponse);
        }

        /// <summary>
        /// Request options of GetTrackerBaselines: /v3/trackers/{trackerId}/baselines
        /// </summary>
        private RequestOptions GetTrackerBaselinesRequestOptions(int trackerId, int operationIndex)
        {
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerApi.GetTrackerBaselines", operationIndex);
            localVarRequestOptions.PathParameters.Add("trackerId", ClientUtils.ParameterToString(trackerId)); // path parameter
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetTrackerConfiguration
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public TrackerConfiguration GetTrackerConfiguration(int trackerId, int operationIndex = 0)
        {
            return GetTrackerConfigurationWithHttpInfo(trackerId, operationIndex).Data;
        }

        /// <summary>
        /// GetTrackerConfiguration
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerConfiguration> GetTrackerConfigurationWithHttpInfo(int trackerId, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<TrackerConfiguration>("/v3/tracker/{trackerId}/configuration", GetTrackerConfigurationRequestOptions(trackerId, operationIndex), this.Configuration);
            return Checked("GetTrackerConfiguration", localVarResponse);
        }

        /// <summary>
        /// GetTrackerConfiguration
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerConfiguration> GetTrackerConfigurationAsync(int trackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            return (await GetTrackerConfigurationWithHttpInfoAsync(trackerId, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetTrackerConfiguration
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerConfiguration>> GetTrackerConfigurationWithHttpInfoAsync(int trackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<TrackerConfiguration>("/v3/tracker/{trackerId}/configuration", GetTrackerConfigurationRequestOptions(trackerId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            return Checked("GetTrackerConfiguration", localVarResponse);
        }

        /// <summary>
        /// Request options of GetTrackerConfiguration: /v3/tracker/{trackerId}/configuration
        /// </summary>
        private RequestOptions GetTrackerConfigurationRequestOptions(int trackerId, int operationIndex)
        {
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerApi.GetTrackerConfiguration", operationIndex);
            localVarRequestOptions.PathParameters.Add("trackerId", ClientUtils.ParameterToString(trackerId)); // path parameter
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetTrackerField
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AbstractField GetTrackerField(int trackerId, int fieldId, int operationIndex = 0)
        {
            return GetTrackerFieldWithHttpInfo(trackerId, fieldId, operationIndex).Data;
        }

        /// <summary>
        /// GetTrackerField
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AbstractField> GetTrackerFieldWithHttpInfo(int trackerId, int fieldId, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<AbstractField>("/v3/trackers/{trackerId}/fields/{fieldId}", GetTrackerFieldRequestOptions(trackerId, fieldId, operationIndex), this.Configuration);
            return Checked("GetTrackerField", localVarResponse);
        }

        /// <summary>
        /// GetTrackerField
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AbstractField> GetTrackerFieldAsync(int trackerId, int fieldId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            return (await GetTrackerFieldWithHttpInfoAsync(trackerId, fieldId, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetTrackerField
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AbstractField>> GetTrackerFieldWithHttpInfoAsync(int trackerId, int fieldId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<AbstractField>("/v3/trackers/{trackerId}/fields/{fieldId}", GetTrackerFieldRequestOptions(trackerId, fieldId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            return Checked("GetTrackerField", localVarResponse);
        }

        /// <summary>
        /// Request options of GetTrackerField: /v3/trackers/{trackerId}/fields/{fieldId}
        /// </summary>
        private RequestOptions GetTrackerFieldRequestOptions(int trackerId, int fieldId, int operationIndex)
        {
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerApi.GetTrackerField", operationIndex);
            localVarRequestOptions.PathParameters.Add("trackerId", ClientUtils.ParameterToString(trackerId)); // path parameter
            localVarRequestOptions.PathParameters.Add("fieldId", ClientUtils.ParameterToString(fieldId)); // path parameter
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetTrackerFieldPermissions
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public List<TrackerFieldStatusPermissions> GetTrackerFieldPermissions(int trackerId, int fieldId, int? statusId = default(int?), int operationIndex = 0)
        {
            return GetTrackerFieldPermissionsWithHttpInfo(trackerId, fieldId, statusId, operationIndex).Data;
        }

        /// <summary>
        /// GetTrackerFieldPermissions
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<TrackerFieldStatusPermissions>> GetTrackerFieldPermissionsWithHttpInfo(int trackerId, int fieldId, int? statusId = default(int?), int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<List<TrackerFieldStatusPermissions>>("/v3/trackers/{trackerId}/fields/{fieldId}/permissions", GetTrackerFieldPermissionsRequestOptions(trackerId, fieldId, statusId, operationIndex), this.Configuration);
            return Checked("GetTrackerFieldPermissions", localVarResponse);
        }

        /// <summary>
        /// GetTrackerFieldPermissions
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerFieldStatusPermissions>> GetTrackerFieldPermissionsAsync(int trackerId, int fieldId, int? statusId = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            return (await GetTrackerFieldPermissionsWithHttpInfoAsync(trackerId, fieldId, statusId, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetTrackerFieldPermissions
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerFieldStatusPermissions>>> GetTrackerFieldPermissionsWithHttpInfoAsync(int trackerId, int fieldId, int? statusId = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<List<TrackerFieldStatusPermissions>>("/v3/trackers/{trackerId}/fields/{fieldId}/permissions", GetTrackerFieldPermissionsRequestOptions(trackerId, fieldId, statusId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            return Checked("GetTrackerFieldPermissions", localVarResponse);
        }

        /// <summary>
        /// Request options of GetTrackerFieldPermissions: /v3/trackers/{trackerId}/fields/{fieldId}/permissions
        /// </summary>
        private RequestOptions GetTrackerFieldPermissionsRequestOptions(int trackerId, int fieldId, int? statusId, int operationIndex)
        {
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerApi.GetTrackerFieldPermissions", operationIndex);
            localVarRequestOptions.PathParameters.Add("trackerId", ClientUtils.ParameterToString(trackerId)); // path parameter
            localVarRequestOptions.PathParameters.Add("fieldId", ClientUtils.ParameterToString(fieldId)); // path parameter
            if (statusId != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "statusId", statusId));
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetTrackerFields
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public List<FieldReference> GetTrackerFields(int trackerId, int operationIndex = 0)
        {
            return GetTrackerFieldsWithHttpInfo(trackerId, operationIndex).Data;
        }

        /// <summary>
        /// GetTrackerFields
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<FieldReference>> GetTrackerFieldsWithHttpInfo(int trackerId, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<List<FieldReference>>("/v3/trackers/{trackerId}/fields", GetTrackerFieldsRequestOptions(trackerId, operationIndex), this.Configuration);
            return Checked("GetTrackerFields", localVarResponse);
        }

        /// <summary>
        /// GetTrackerFields
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.FieldReference>> GetTrackerFieldsAsync(int trackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            return (await GetTrackerFieldsWithHttpInfoAsync(trackerId, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetTrackerFields
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.FieldReference>>> GetTrackerFieldsWithHttpInfoAsync(int trackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<List<FieldReference>>("/v3/trackers/{trackerId}/fields", GetTrackerFieldsRequestOptions(trackerId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            return Checked("GetTrackerFields", localVarResponse);
        }

        /// <summary>
        /// Request options of GetTrackerFields: /v3/trackers/{trackerId}/fields
        /// </summary>
        private RequestOptions GetTrackerFieldsRequestOptions(int trackerId, int operationIndex)
        {
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerApi.GetTrackerFields", operationIndex);
            localVarRequestOptions.PathParameters.Add("trackerId", ClientUtils.ParameterToString(trackerId)); // path parameter
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetTrackerFieldsPermissions
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public TrackerFieldsStatusPermissions GetTrackerFieldsPermissions(int trackerId, int? statusId = default(int?), int operationIndex = 0)
        {
            return GetTrackerFieldsPermissionsWithHttpInfo(trackerId, statusId, operationIndex).Data;
        }

        /// <summary>
        /// GetTrackerFieldsPermissions
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerFieldsStatusPermissions> GetTrackerFieldsPermissionsWithHttpInfo(int trackerId, int? statusId = default(int?), int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<TrackerFieldsStatusPermissions>("/v3/trackers/{trackerId}/fields/permissions", GetTrackerFieldsPermissionsRequestOptions(trackerId, statusId, operationIndex), this.Configuration);
            return Checked("GetTrackerFieldsPermissions", localVarResponse);
        }

        /// <summary>
        /// GetTrackerFieldsPermissions
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerFieldsStatusPermissions> GetTrackerFieldsPermissionsAsync(int trackerId, int? statusId = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            return (await GetTrackerFieldsPermissionsWithHttpInfoAsync(trackerId, statusId, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetTrackerFieldsPermissions
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerFieldsStatusPermissions>> GetTrackerFieldsPermissionsWithHttpInfoAsync(int trackerId, int? statusId = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<TrackerFieldsStatusPermissions>("/v3/trackers/{trackerId}/fields/permissions", GetTrackerFieldsPermissionsRequestOptions(trackerId, statusId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            return Checked("GetTrackerFieldsPermissions", localVarResponse);
        }

        /// <summary>
        /// Request options of GetTrackerFieldsPermissions: /v3/trackers/{trackerId}/fields/permissions
        /// </summary>
        private RequestOptions GetTrackerFieldsPermissionsRequestOptions(int trackerId, int? statusId, int operationIndex)
        {
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerApi.GetTrackerFieldsPermissions", operationIndex);
            localVarRequestOptions.PathParameters.Add("trackerId", ClientUtils.ParameterToString(trackerId)); // path parameter
            if (statusId != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "statusId", statusId));
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetTrackerOutline
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public OutlineItemSearchResult GetTrackerOutline(int trackerId, int? parentItemId = default(int?), int? resultDepthFilter = default(int?), int operationIndex = 0)
        {
            return GetTrackerOutlineWithHttpInfo(trackerId, parentItemId, resultDepthFilter, operationIndex).Data;
        }

        /// <summary>
        /// GetTrackerOutline
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<OutlineItemSearchResult> GetTrackerOutlineWithHttpInfo(int trackerId, int? parentItemId = default(int?), int? resultDepthFilter = default(int?), int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<OutlineItemSearchResult>("/v3/trackers/{trackerId}/outline", GetTrackerOutlineRequestOptions(trackerId, parentItemId, resultDepthFilter, operationIndex), this.Configuration);
            return Checked("GetTrackerOutline", localVarResponse);
        }

        /// <summary>
        /// GetTrackerOutline
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.OutlineItemSearchResult> GetTrackerOutlineAsync(int trackerId, int? parentItemId = default(int?), int? resultDepthFilter = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            return (await GetTrackerOutlineWithHttpInfoAsync(trackerId, parentItemId, resultDepthFilter, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetTrackerOutline
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.OutlineItemSearchResult>> GetTrackerOutlineWithHttpInfoAsync(int trackerId, int? parentItemId = default(int?), int? resultDepthFilter = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<OutlineItemSearchResult>("/v3/trackers/{trackerId}/outline", GetTrackerOutlineRequestOptions(trackerId, parentItemId, resultDepthFilter, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            return Checked("GetTrackerOutline", localVarResponse);
        }

        /// <summary>
        /// Request options of GetTrackerOutline: /v3/trackers/{trackerId}/outline
        /// </summary>
        private RequestOptions GetTrackerOutlineRequestOptions(int trackerId, int? parentItemId, int? resultDepthFilter, int operationIndex)
        {
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerApi.GetTrackerOutline", operationIndex);
            localVarRequestOptions.PathParameters.Add("trackerId", ClientUtils.ParameterToString(trackerId)); // path parameter
            if (parentItemId != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "parentItemId", parentItemId));
            if (resultDepthFilter != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "resultDepthFilter", resultDepthFilter));
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetTrackerSchema
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public List<AbstractField> GetTrackerSchema(int trackerId, int operationIndex = 0)
        {
            return GetTrackerSchemaWithHttpInfo(trackerId, operationIndex).Data;
        }

        /// <summary>
        /// GetTrackerSchema
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<AbstractField>> GetTrackerSchemaWithHttpInfo(int trackerId, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<List<AbstractField>>("/v3/trackers/{trackerId}/schema", GetTrackerSchemaRequestOptions(trackerId, operationIndex), this.Configuration);
            return Checked("GetTrackerSchema", localVarResponse);
        }

        /// <summary>
        /// GetTrackerSchema
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AbstractField>> GetTrackerSchemaAsync(int trackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            return (await GetTrackerSchemaWithHttpInfoAsync(trackerId, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetTrackerSchema
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AbstractField>>> GetTrackerSchemaWithHttpInfoAsync(int trackerId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<List<AbstractField>>("/v3/trackers/{trackerId}/schema", GetTrackerSchemaRequestOptions(trackerId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            return Checked("GetTrackerSchema", localVarResponse);
        }

        /// <summary>
        /// Request options of GetTrackerSchema: /v3/trackers/{trackerId}/schema
        /// </summary>
        private RequestOptions GetTrackerSchemaRequestOptions(int trackerId, int operationIndex)
        {
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerApi.GetTrackerSchema", operationIndex);
            localVarRequestOptions.PathParameters.Add("trackerId", ClientUtils.ParameterToString(trackerId)); // path parameter
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetTrackerTransitions
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public List<WorkflowTransition> GetTrackerTransitions(int trackerId, int? fromStatusId = default(int?), int operationIndex = 0)
        {
            return GetTrackerTransitionsWithHttpInfo(trackerId, fromStatusId, operationIndex).Data;
        }

        /// <summary>
        /// GetTrackerTransitions
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<WorkflowTransition>> GetTrackerTransitionsWithHttpInfo(int trackerId, int? fromStatusId = default(int?), int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<List<WorkflowTransition>>("/v3/trackers/{trackerId}/transitions", GetTrackerTransitionsRequestOptions(trackerId, fromStatusId, operationIndex), this.Configuration);
            return Checked("GetTrackerTransitions", localVarResponse);
        }

        /// <summary>
        /// GetTrackerTransitions
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WorkflowTransition>> GetTrackerTransitionsAsync(int trackerId, int? fromStatusId = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            return (await GetTrackerTransitionsWithHttpInfoAsync(trackerId, fromStatusId, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetTrackerTransitions
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WorkflowTransition>>> GetTrackerTransitionsWithHttpInfoAsync(int trackerId, int? fromStatusId = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<List<WorkflowTransition>>("/v3/trackers/{trackerId}/transitions", GetTrackerTransitionsRequestOptions(trackerId, fromStatusId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            return Checked("GetTrackerTransitions", localVarResponse);
        }

        /// <summary>
        /// Request options of GetTrackerTransitions: /v3/trackers/{trackerId}/transitions
        /// </summary>
        private RequestOptions GetTrackerTransitionsRequestOptions(int trackerId, int? fromStatusId, int operationIndex)
        {
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerApi.GetTrackerTransitions", operationIndex);
            localVarRequestOptions.PathParameters.Add("trackerId", ClientUtils.ParameterToString(trackerId)); // path parameter
            if (fromStatusId != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "fromStatusId", fromStatusId));
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetTrackerType
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public TrackerType GetTrackerType(int trackerTypeId, int operationIndex = 0)
        {
            return GetTrackerTypeWithHttpInfo(trackerTypeId, operationIndex).Data;
        }

        /// <summary>
        /// GetTrackerType
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerType> GetTrackerTypeWithHttpInfo(int trackerTypeId, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<TrackerType>("/v3/trackers/types/{trackerTypeId}", GetTrackerTypeRequestOptions(trackerTypeId, operationIndex), this.Configuration);
            return Checked("GetTrackerType", localVarResponse);
        }

        /// <summary>
        /// GetTrackerType
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerType> GetTrackerTypeAsync(int trackerTypeId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            return (await GetTrackerTypeWithHttpInfoAsync(trackerTypeId, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetTrackerType
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerType>> GetTrackerTypeWithHttpInfoAsync(int trackerTypeId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<TrackerType>("/v3/trackers/types/{trackerTypeId}", GetTrackerTypeRequestOptions(trackerTypeId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            return Checked("GetTrackerType", localVarResponse);
        }

        /// <summary>
        /// Request options of GetTrackerType: /v3/trackers/types/{trackerTypeId}
        /// </summary>
        private RequestOptions GetTrackerTypeRequestOptions(int trackerTypeId, int operationIndex)
        {
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerApi.GetTrackerType", operationIndex);
            localVarRequestOptions.PathParameters.Add("trackerTypeId", ClientUtils.ParameterToString(trackerTypeId)); // path parameter
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetTrackerTypes
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public List<TrackerTypeReference> GetTrackerTypes(string outline = null, int operationIndex = 0)
        {
            return GetTrackerTypesWithHttpInfo(outline, operationIndex).Data;
        }

        /// <summary>
        /// GetTrackerTypes
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<TrackerTypeReference>> GetTrackerTypesWithHttpInfo(string outline = null, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<List<TrackerTypeReference>>("/v3/trackers/types", GetTrackerTypesRequestOptions(outline, operationIndex), this.Configuration);
            return Checked("GetTrackerTypes", localVarResponse);
        }

        /// <summary>
        /// GetTrackerTypes
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerTypeReference>> GetTrackerTypesAsync(string outline = null, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            return (await GetTrackerTypesWithHttpInfoAsync(outline, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetTrackerTypes
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerTypeReference>>> GetTrackerTypesWithHttpInfoAsync(string outline = null, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<List<TrackerTypeReference>>("/v3/trackers/types", GetTrackerTypesRequestOptions(outline, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            return Checked("GetTrackerTypes", localVarResponse);
        }

        /// <summary>
        /// Request options of GetTrackerTypes: /v3/trackers/types
        /// </summary>
        private RequestOptions GetTrackerTypesRequestOptions(string outline, int operationIndex)
        {
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerApi.GetTrackerTypes", operationIndex);
            if (outline != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "outline", outline));
            return localVarRequestOptions;
        }

        /// <summary>
        /// PostTrackerConfiguration
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public TrackerConfiguration PostTrackerConfiguration(TrackerConfiguration trackerConfiguration, int operationIndex = 0)
        {
            return PostTrackerConfigurationWithHttpInfo(trackerConfiguration, operationIndex).Data;
        }

        /// <summary>
        /// PostTrackerConfiguration
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<TrackerConfiguration> PostTrackerConfigurationWithHttpInfo(TrackerConfiguration trackerConfiguration, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Post<TrackerConfiguration>("/v3/tracker/configuration", PostTrackerConfigurationRequestOptions(trackerConfiguration, operationIndex), this.Configuration);
            return Checked("PostTrackerConfiguration", localVarResponse);
        }

        /// <summary>
        /// PostTrackerConfiguration
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerConfiguration> PostTrackerConfigurationAsync(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerConfiguration trackerConfiguration, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            return (await PostTrackerConfigurationWithHttpInfoAsync(trackerConfiguration, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// PostTrackerConfiguration
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerConfiguration>> PostTrackerConfigurationWithHttpInfoAsync(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerConfiguration trackerConfiguration, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PostAsync<TrackerConfiguration>("/v3/tracker/configuration", PostTrackerConfigurationRequestOptions(trackerConfiguration, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            return Checked("PostTrackerConfiguration", localVarResponse);
        }

        /// <summary>
        /// Request options of PostTrackerConfiguration: /v3/tracker/configuration
        /// </summary>
        private RequestOptions PostTrackerConfigurationRequestOptions(TrackerConfiguration trackerConfiguration, int operationIndex)
        {
            Require(trackerConfiguration, "trackerConfiguration", "TrackerApi->PostTrackerConfiguration");
            var localVarRequestOptions = NewRequestOptions(new string[] { "application/json" }, "TrackerApi.PostTrackerConfiguration", operationIndex);
            localVarRequestOptions.Data = trackerConfiguration;
            return localVarRequestOptions;
        }

        /// <summary>
        /// UpdateTracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public Tracker UpdateTracker(int trackerId, Tracker tracker, int operationIndex = 0)
        {
            return UpdateTrackerWithHttpInfo(trackerId, tracker, operationIndex).Data;
        }

        /// <summary>
        /// UpdateTracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Tracker> UpdateTrackerWithHttpInfo(int trackerId, Tracker tracker, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Put<Tracker>("/v3/trackers/{trackerId}", UpdateTrackerRequestOptions(trackerId, tracker, operationIndex), this.Configuration);
            return Checked("UpdateTracker", localVarResponse);
        }

        /// <summary>
        /// UpdateTracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Tracker> UpdateTrackerAsync(int trackerId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Tracker tracker, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            return (await UpdateTrackerWithHttpInfoAsync(trackerId, tracker, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// UpdateTracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Tracker>> UpdateTrackerWithHttpInfoAsync(int trackerId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Tracker tracker, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PutAsync<Tracker>("/v3/trackers/{trackerId}", UpdateTrackerRequestOptions(trackerId, tracker, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            return Checked("UpdateTracker", localVarResponse);
        }

        /// <summary>
        /// Request options of UpdateTracker: /v3/trackers/{trackerId}
        /// </summary>
        private RequestOptions UpdateTrackerRequestOptions(int trackerId, Tracker tracker, int operationIndex)
        {
            Require(tracker, "tracker", "TrackerApi->UpdateTracker");
            var localVarRequestOptions = NewRequestOptions(new string[] { "application/json" }, "TrackerApi.UpdateTracker", operationIndex);
            localVarRequestOptions.PathParameters.Add("trackerId", ClientUtils.ParameterToString(trackerId)); // path parameter
            localVarRequestOptions.Data = tracker;
            return localVarRequestOptions;
        }

        /// <summary>
        /// UpdateTrackerIcon
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public void UpdateTrackerIcon(int trackerId, System.IO.Stream icon, int operationIndex = 0)
        {
            UpdateTrackerIconWithHttpInfo(trackerId, icon, operationIndex);
        }

        /// <summary>
        /// UpdateTrackerIcon
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<object> UpdateTrackerIconWithHttpInfo(int trackerId, System.IO.Stream icon, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Post<object>("/v3/trackers/{trackerId}/icon", UpdateTrackerIconRequestOptions(trackerId, icon, operationIndex), this.Configuration);
            return Checked("UpdateTrackerIcon", localVarResponse);
        }

        /// <summary>
        /// UpdateTrackerIcon
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task UpdateTrackerIconAsync(int trackerId, System.IO.Stream icon, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            await UpdateTrackerIconWithHttpInfoAsync(trackerId, icon, operationIndex, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// UpdateTrackerIcon
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<object>> UpdateTrackerIconWithHttpInfoAsync(int trackerId, System.IO.Stream icon, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PostAsync<object>("/v3/trackers/{trackerId}/icon", UpdateTrackerIconRequestOptions(trackerId, icon, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            return Checked("UpdateTrackerIcon", localVarResponse);
        }

        /// <summary>
        /// Request options of UpdateTrackerIcon: /v3/trackers/{trackerId}/icon
        /// </summary>
        private RequestOptions UpdateTrackerIconRequestOptions(int trackerId, System.IO.Stream icon, int operationIndex)
        {
            var localVarRequestOptions = NewRequestOptions(new string[] { "multipart/form-data" }, "TrackerApi.UpdateTrackerIcon", operationIndex);
            localVarRequestOptions.PathParameters.Add("trackerId", ClientUtils.ParameterToString(trackerId)); // path parameter
            if (icon != null) localVarRequestOptions.FileParameters.Add("icon", icon);
            return localVarRequestOptions;
        }
    }
}

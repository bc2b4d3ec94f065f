using System;
using System.Threading;
using System.Threading.Tasks;
using MelteBex.Components.Codebeamer.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using Newtonsoft.Json;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public class WorkingSetPermissionApi : IWorkingSetPermissionApi
    {
        /// <summary>
        /// The default factory returns null for every response, so until a factory is assigned no
        /// response is turned into an exception.
        /// </summary>
        private AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkingSetPermissionApi"/> class
        /// using Configuration.Default.BasePath
        /// </summary>
        public WorkingSetPermissionApi() : this((string)null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkingSetPermissionApi"/> class
        /// using Configuration.Default.BasePath
        /// </summary>
        /// <param name="basePath">The base path for the API client</param>
        public WorkingSetPermissionApi(string basePath)
        {
            // Values left unset in the local configuration are taken from
            // GlobalConfiguration.Instance. A null basePath therefore falls back to the global
            // base path.
            this.Configuration = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.MergeConfigurations(
                AlraNex.Connect.Codebeamer.Components.OpenApi.Client.GlobalConfiguration.Instance,
                new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration { BasePath = basePath }
            );
            // Separate client instances are kept for sync and async calls, and both point at the
            // merged base path.
            this.Client = new ApiClient(this.Configuration.BasePath);
            this.AsynchronousClient = new ApiClient(this.Configuration.BasePath);
            this.ExceptionFactory = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkingSetPermissionApi"/> class
        /// </summary>
        public WorkingSetPermissionApi(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration configuration)
        {
            // Unlike the string constructor, a null configuration is rejected here instead of
            // falling back to the global settings.
            if (configuration == null) throw new ArgumentNullException("configuration");

            this.Configuration = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.MergeConfigurations(
                AlraNex.Connect.Codebeamer.Components.OpenApi.Client.GlobalConfiguration.Instance,
                configuration
            );
            this.Client = new ApiClient(this.Configuration.BasePath);
            this.AsynchronousClient = new ApiClient(this.Configuration.BasePath);
            this.ExceptionFactory = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkingSetPermissionApi"/> class
        /// using a Configuration object and client instance.
        /// </summary>
        /// <param name="client">The client interface for synchronous API access.</param>
        /// <param name="asyncClient">The client interface for asynchronous API access.</param>
        /// <param name="configuration">The configuration object.</param>
        public WorkingSetPermissionApi(MelteBex.Components.Codebeamer.OpenApi.Client.ISynchronousClient client, MelteBex.Components.Codebeamer.OpenApi.Client.IAsynchronousClient asyncClient, AlraNex.Connect.Codebeamer.Components.OpenApi.Client.IReadableConfiguration configuration)
        {
            if (client == null) throw new ArgumentNullException("client");
            if (asyncClient == null) throw new ArgumentNullException("asyncClient");
            if (configuration == null) throw new ArgumentNullException("configuration");

            // With injected clients, the configuration is used as given and is not merged with
            // GlobalConfiguration.Instance.
            this.Client = client;
            this.AsynchronousClient = asyncClient;
            this.Configuration = configuration;
            this.ExceptionFactory = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// The client for accessing this underlying API asynchronously.
        /// </summary>
        public MelteBex.Components.Codebeamer.OpenApi.Client.IAsynchronousClient AsynchronousClient { get; set; }

        /// <summary>
        /// The client for accessing this underlying API synchronously.
        /// </summary>
        public MelteBex.Components.Codebeamer.OpenApi.Client.ISynchronousClient Client { get; set; }

        /// <summary>
        /// Gets the base path of the API client.
        /// </summary>
        /// <value>The base path</value>
        public String GetBasePath()
        {
            return this.Configuration.BasePath;
        }

        /// <summary>
        /// Gets or sets the configuration object
        /// </summary>
        /// <value>An instance of the Configuration</value>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.IReadableConfiguration Configuration { get; set; }

        /// <summary>
        /// Provides a factory method hook for the creation of exceptions.
        /// </summary>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ExceptionFactory ExceptionFactory
        {
            get
            {
                // A multicast delegate would run every factory but return only the last result,
                // hiding exceptions from the others, so more than one target is refused on every
                // read.
                if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
                {
                    throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
                }
                return _exceptionFactory;
            }
            set { _exceptionFactory = value; }
        }

        /// <summary>
        /// Logger
        /// </summary>
        private static readonly NLog.Logger _apiLogger = NLog.LogManager.GetLogger("ExtendedApiLogger");

        /// <summary>
        /// Update working set permission for a shared working set and its descendants (unfinished; takes milestones etc. in consideration...)
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="workingSetId">The working set project reference</param>
        /// <param name="workingSetPermissionRequest">The permission request</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        public void UpdateWorkingSetPermission(int workingSetId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WorkingSetPermissionRequest workingSetPermissionRequest, int operationIndex = 0)
        {
            // operationIndex is not forwarded here, so the inner call always uses its default of 0
            // whatever the caller passed. The async wrapper does forward it.
            UpdateWorkingSetPermissionWithHttpInfo(workingSetId, workingSetPermissionRequest);
        }

        /// <summary>
        /// Update working set permission for a shared working set and its descendants (unfinished; takes milestones etc. in consideration...)
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="workingSetId">The working set project reference</param>
        /// <param name="workingSetPermissionRequest">The permission request</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of Object(void)</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Object> UpdateWorkingSetPermissionWithHttpInfo(int workingSetId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WorkingSetPermissionRequest workingSetPermissionRequest, int operationIndex = 0)
        {
            // Each part ends with ", " so they can be joined by simple concatenation; the trailing
            // separator is cut off below.
            string msg = "";
            msg += "workingSetId:" + workingSetId.ToString() + ", ";
            // A null request becomes an empty value in the message rather than throwing, because
            // the null check that rejects it comes after this line.
            msg += "workingSetPermissionRequest:" + (workingSetPermissionRequest != null ? workingSetPermissionRequest.ToString() : null) + ", ";

            // verify the required parameter 'workingSetPermissionRequest' is set
            if (workingSetPermissionRequest == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'workingSetPermissionRequest' when calling WorkingSetPermissionApi->UpdateWorkingSetPermission");

            // Drops the final ", ". For example "workingSetId:5, workingSetPermissionRequest:X, "
            // becomes "workingSetId:5, workingSetPermissionRequest:X". The length guard keeps
            // Substring from failing on a message shorter than two characters.
            if (msg.Length >= 2) msg = msg.Substring(0, msg.Length - 2);

            _apiLogger.Debug("[OpenAPI] WorkingSetPermissionApi.UpdateWorkingSetPermission(" + msg + ");");

            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            string[] _contentTypes = new string[] {
                "application/json"
            };
            string[] _accepts = new string[] {
                "*/*",
                "application/json"
            };

            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null) localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null) localVarRequestOptions.HeaderParameters.Add("Accept", localVarAccept);

            // ParameterToString formats the id for the "{workingSetId}" placeholder in the request
            // path.
            localVarRequestOptions.PathParameters.Add("workingSetId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(workingSetId)); // path parameter
            localVarRequestOptions.Data = workingSetPermissionRequest;

            localVarRequestOptions.Operation = "WorkingSetPermissionApi.UpdateWorkingSetPermission";
            localVarRequestOptions.OperationIndex = operationIndex;

            // authentication (basicAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            // authentication (jwtAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // This Add runs without a ContainsKey check, so it relies on no Authorization
                // header having been added above; HeaderParameters.Add may reject or duplicate a
                // second value depending on its collection type.
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (oauth2AccessCodeCloud) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                // The bearer token is only used when neither basic auth nor the API key already
                // supplied an Authorization header, so AccessToken has the lowest precedence of
                // the three schemes.
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            // make the HTTP request
            var localVarResponse = this.Client.Post<Object>("/v3/workingset/{workingSetId}/permission", localVarRequestOptions, this.Configuration);
            
            var localVarStatusCode = localVarResponse.StatusCode;
            var localVarResult = Newtonsoft.Json.JsonConvert.SerializeObject(localVarResponse.Content);
            // Reading ExceptionFactory here can itself throw InvalidOperationException if a
            // multicast delegate was assigned. Assigning null skips both the result logging and
            // the error check, so failed HTTP statuses are returned to the caller as ordinary
            // responses.
            if (ExceptionFactory != null)
            {
                // The operation name is passed without the "WithHttpInfo" suffix, so the factory
                // sees the same name whichever overload was called.
                Exception exception = ExceptionFactory("UpdateWorkingSetPermission", localVarResponse);
                // The response content is serialized to a JSON string only so the log line shows
                // the status, headers and body together; this wrapper object is never returned.
                var apiResult = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<String>(localVarStatusCode, localVarResponse.Headers, localVarResult, localVarResponse.RawContent);
                
                _apiLogger.Debug("[OpenAPI] ApiResult: " + Newtonsoft.Json.JsonConvert.SerializeObject(apiResult, Newtonsoft.Json.Formatting.None));
                
                // The result is logged before the exception is thrown, so failed calls still leave
                // their response in the debug log.
                if (exception != null) throw exception;
            }

            return localVarResponse;
        }

        /// <summary>
        /// Update working set permission for a shared working set and its descendants (unfinished; takes milestones etc. in consideration...)
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="workingSetId">The working set project reference</param>
        /// <param name="workingSetPermissionRequest">The permission request</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of void</returns>
        public async System.Threading.Tasks.Task UpdateWorkingSetPermissionAsync(int workingSetId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WorkingSetPermissionRequest workingSetPermissionRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            await UpdateWorkingSetPermissionWithHttpInfoAsync(workingSetId, workingSetPermissionRequest, operationIndex, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Update working set permission for a shared working set and its descendants (unfinished; takes milestones etc. in consideration...)
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="workingSetId">The working set project reference</param>
        /// <param name="workingSetPermissionRequest">The permission request</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Object>> UpdateWorkingSetPermissionWithHttpInfoAsync(int workingSetId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WorkingSetPermissionRequest workingSetPermissionRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // verify the required parameter 'workingSetPermissionRequest' is set
            if (workingSetPermissionRequest == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'workingSetPermissionRequest' when calling WorkingSetPermissionApi->UpdateWorkingSetPermission");

            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            string[] _contentTypes = new string[] {
                "application/json"
            };
            string[] _accepts = new string[] {
                "*/*",
                "application/json"
            };

            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null) localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null) localVarRequestOptions.HeaderParameters.Add("Accept", localVarAccept);

            localVarRequestOptions.PathParameters.Add("workingSetId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(workingSetId)); // path parameter
            localVarRequestOptions.Data = workingSetPermissionRequest;

            localVarRequestOptions.Operation = "WorkingSetPermissionApi.UpdateWorkingSetPermission";
            localVarRequestOptions.OperationIndex = operationIndex;

            // authentication (basicAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            // authentication (jwtAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (oauth2AccessCodeCloud) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PostAsync<Object>("/v3/workingset/{workingSetId}/permission", localVarRequestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);

            // The async path checks for errors just as the sync path does, but it neither logs the
            // call parameters nor the result.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("UpdateWorkingSetPermission", localVarResponse);
                if (exception != null) throw exception;
            }

            return localVarResponse;
        }

    }
}

using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Polly;
using RestSharp;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public class TrackerTreeApi : ITrackerTreeApi, ITrackerTreeApiSync, MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor, ITrackerTreeApiAsync
    {
		/// <summary>
		/// Placeholder that returns null, so no exception is ever raised through it. Every
		/// constructor replaces it with the default factory.
		/// </summary>
		private ExceptionFactory _exceptionFactory = (n, r) => null;
        
        /// <summary>
        /// One shared, named logger for all instances. NLog routes its output through rules that
        /// match the name "ExtendedApiLogger", so renaming it changes where the call logs go.
        /// </summary>
        private static readonly NLog.Logger _apiLogger = NLog.LogManager.GetLogger("ExtendedApiLogger");

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackerTreeApi"/> class
        /// using Configuration.Default.BasePath for the base path.
        /// </summary>
        public TrackerTreeApi() : this((string) null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackerTreeApi"/> class
        /// using Configuration.Default.BasePath for the base path.
        /// </summary>
        public TrackerTreeApi(string basePath)
        {
            // Settings come from the global configuration merged with one that carries only the
            // given base path. Both clients below are built from the merged base path, not from
            // the raw argument.
            this.Configuration = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.MergeConfigurations(
                GlobalConfiguration.Instance,
                new Configuration { BasePath = basePath }
            );
            // The synchronous and asynchronous paths get separate client instances that share no
            // state, so replacing one property does not affect the other path.
            this.Client = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(this.Configuration.BasePath);
            this.AsynchronousClient = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(this.Configuration.BasePath);
            this.ExceptionFactory = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackerTreeApi"/> class
        /// </summary>
        public TrackerTreeApi(Configuration configuration)
        {
            // A null configuration is rejected up front because the merge and the client
            // construction below both read from it.
            if (configuration == null) throw new ArgumentNullException("configuration");

            // The caller's configuration is layered over the global instance, so values it leaves
            // unset can still come from the global one.
            this.Configuration = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.MergeConfigurations(
                GlobalConfiguration.Instance,
                configuration
            );
            this.Client = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(this.Configuration.BasePath);
            this.AsynchronousClient = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(this.Configuration.BasePath);
            this.ExceptionFactory = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackerTreeApi"/> class
        /// using a Configuration object and client instance.
        /// </summary>
        /// <param name="client">The client interface for synchronous API access.</param>
        /// <param name="asyncClient">The client interface for asynchronous API access.</param>
        /// <param name="configuration">The configuration object.</param>
        public TrackerTreeApi(MelteBex.Components.Codebeamer.OpenApi.Client.ISynchronousClient client, MelteBex.Components.Codebeamer.OpenApi.Client.IAsynchronousClient asyncClient, IReadableConfiguration configuration)
        {
            if (client == null) throw new ArgumentNullException("client");
            if (asyncClient == null) throw new ArgumentNullException("asyncClient");
            if (configuration == null) throw new ArgumentNullException("configuration");

            // Injected clients and configuration are used exactly as given. Unlike the other
            // constructors, nothing is merged with the global configuration here.
            this.Client = client;
            this.AsynchronousClient = asyncClient;
            this.Configuration = configuration;
            // Only the exception factory gets a default here; the caller supplies everything else.
            this.ExceptionFactory = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Gets the AsynchronousClient
        /// </summary>
        /// <value><see cref="MelteBex.Components.Codebeamer.OpenApi.Client.IAsynchronousClient"/></value>
        public MelteBex.Components.Codebeamer.OpenApi.Client.IAsynchronousClient AsynchronousClient { get; set; }

        /// <summary>
        /// Gets the client.
        /// </summary>
        /// <value><see cref="MelteBex.Components.Codebeamer.OpenApi.Client.ISynchronousClient"/></value>
        public MelteBex.Components.Codebeamer.OpenApi.Client.ISynchronousClient Client { get; set; }

        /// <summary>
        /// Gets the base path of the API client.
        /// </summary>
        /// <value>The base path</value>
        public String GetBasePath()
        {
            // Reads the base path from the current Configuration. Replacing Configuration after
            // construction changes this value but does not rebuild the clients.
            return this.Configuration.BasePath;
        }

        /// <summary>
        /// Gets or sets the configuration object
        /// </summary>
        /// <value>An instance of the Configuration</value>
        public IReadableConfiguration Configuration { get; set; }

        /// <summary>
        /// Provides a factory method hook for the creation of exceptions.
        /// </summary>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ExceptionFactory ExceptionFactory
        {
            get
            {
                // A multicast delegate would produce several exceptions, but only one can be
                // thrown. The getter therefore fails on every read while more than one handler is
                // attached.
                if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
                {
                    throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
                }
                return _exceptionFactory;
            }
            // Null is accepted. The calls then skip the exception check entirely, and the
            // synchronous calls also skip their result logging.
            set { _exceptionFactory = value; }
        }

        /// <summary>
        /// List the Tracker tree
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="workingSetId"> (optional)</param>
        /// <param name="revision"> (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>List&lt;TrackerTree&gt;</returns>
        public List<TrackerTree> ListTrackerTree(int projectId, int? workingSetId = default(int?), int? revision = default(int?), int operationIndex = 0)
        {
            // Only the deserialized body is returned. The status code and headers stay in the
            // ApiResponse, which the WithHttpInfo variant exposes.
            ApiResponse<List<TrackerTree>> localVarResponse = ListTrackerTreeWithHttpInfo(projectId, workingSetId, revision);
            return localVarResponse.Data;
        }

        /// <summary>
        /// List the Tracker tree
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="workingSetId"> (optional)</param>
        /// <param name="revision"> (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of List&lt;TrackerTree&gt;</returns>
        public ApiResponse<List<TrackerTree>> ListTrackerTreeWithHttpInfo(int projectId, int? workingSetId = default(int?), int? revision = default(int?), int operationIndex = 0)
        {
			// Each part is appended with a trailing ", " and the last two characters are trimmed
			// afterwards. Example: projectId 5 with both optionals null gives "projectId:5,
			// workingSetId:, revision:", because ToString on an empty nullable yields "".
			String logMessage = "";
            logMessage += "projectId:" + projectId.ToString() + ", ";
            logMessage += "workingSetId:" + workingSetId.ToString() + ", ";
            logMessage += "revision:" + revision.ToString() + ", ";
			if (logMessage.Length >= 2) logMessage = logMessage.Substring(0, logMessage.Length - 2);
			// This is logged before the request is sent, so a call that fails still leaves a trace
			// of its arguments.
			_apiLogger.Debug("[OpenAPI] TrackerTreeApi.ListTrackerTree(" + logMessage + ");");

            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            // Left empty because a GET sends no body. The selected content type can then come back
            // null, which is why it is checked before adding the header.
            String[] _contentTypes = new String[] {
                };

            // to determine the Accept header
            String[] _accepts = new String[] {
                    "application/json"
                };

            // to determine the Content-Type header
            String localVarHttpContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            // A header is added only when a value was selected, so no empty Content-Type is sent.
            if (localVarHttpContentType != null)
                localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarHttpContentType);

            // to determine the Accept header
            String localVarHttpHeaderAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarHttpHeaderAccept != null)
                localVarRequestOptions.HeaderParameters.Add("Accept", localVarHttpHeaderAccept);

            // projectId is always sent. The optional filters are added only when they have a
            // value, so null means the server's default rather than an empty parameter.
            localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "projectId", projectId));
            if (workingSetId != null)
                localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "workingSetId", workingSetId));
            if (revision != null)
                localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "revision", revision));
            
            // Operation name and index travel with the request options for use by the client. The
            // synchronous and asynchronous variants use the same name.
            localVarRequestOptions.Operation = "TrackerTreeApi.ListTrackerTree";
            localVarRequestOptions.OperationIndex = operationIndex;
            
            // authentication (BasicAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password)
                && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization")) {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            
            // authentication (ApiKey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (OAuth2) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                // A bearer token is added only when no Authorization header has been set yet, so a
                // header set by an earlier branch takes precedence over the token.
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

					// The synchronous path logs its result. The asynchronous variant makes the
					// same request without the result log.
					ApiResponse<List<TrackerTree>> localVarResponse = this.Client.Get<List<TrackerTree>>("/v3/trackers/tree", localVarRequestOptions, this.Configuration);
					var localVarStatusCode = localVarResponse.StatusCode;
					// Serializing the content turns it into a quoted, escaped JSON string, so it
					// stays one field inside the logged object.
					string resultToLog = Newtonsoft.Json.JsonConvert.SerializeObject(localVarResponse.Content);
					if (ExceptionFactory != null)
					{
                        // The exception is created before logging but thrown after it, so a failed
                        // call still has its status, headers and body in the log.
                        Exception exception = ExceptionFactory("ListTrackerTree", localVarResponse);
						// This wrapper exists only for the log line and is never returned to the
						// caller.
						AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<string> apiResult = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<string>(localVarStatusCode, localVarResponse.Headers, resultToLog, localVarResponse.RawContent);
						_apiLogger.Debug("[OpenAPI] ApiResult: " + Newtonsoft.Json.JsonConvert.SerializeObject(apiResult, Newtonsoft.Json.Formatting.None));
						if (exception != null)
						{
							throw exception;
						}
					}
					// The full response is returned so callers of this variant can inspect the
					// status code and headers themselves.
					return localVarResponse;
        }

        /// <summary>
        /// List the Tracker tree
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="workingSetId"> (optional)</param>
        /// <param name="revision"> (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of List&lt;TrackerTree&gt;</returns>
        public async System.Threading.Tasks.Task<List<TrackerTree>> ListTrackerTreeAsync(int projectId, int? workingSetId = default(int?), int? revision = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // ConfigureAwait(false) avoids resuming on the caller's synchronization context, which
            // keeps synchronous waits from UI or legacy contexts from deadlocking.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<TrackerTree>> localVarResponse = await ListTrackerTreeWithHttpInfoAsync(projectId, workingSetId, revision, operationIndex, cancellationToken).ConfigureAwait(false);
            return localVarResponse.Data;

        }

        /// <summary>
        /// List the Tracker tree
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="workingSetId"> (optional)</param>
        /// <param name="revision"> (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (List&lt;TrackerTree&gt;)</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<TrackerTree>>> ListTrackerTreeWithHttpInfoAsync(int projectId, int? workingSetId = default(int?), int? revision = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // Same request as the synchronous variant, built again here. Changes to headers, query
            // parameters or authentication must be made in both places.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            String[] _contentTypes = new String[] {
                };

            // to determine the Accept header
            String[] _accepts = new String[] {
                    "application/json"
                };

            // to determine the Content-Type header
            String localVarHttpContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarHttpContentType != null)
                localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarHttpContentType);

            // to determine the Accept header
            String localVarHttpHeaderAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarHttpHeaderAccept != null)
                localVarRequestOptions.HeaderParameters.Add("Accept", localVarHttpHeaderAccept);

            localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "projectId", projectId));
            if (workingSetId != null)
                localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "workingSetId", workingSetId));
            if (revision != null)
                localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "revision", revision));

            localVarRequestOptions.Operation = "TrackerTreeApi.ListTrackerTree";
            localVarRequestOptions.OperationIndex = operationIndex;
            
            // authentication (BasicAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password)
                && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization")) {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            
            // authentication (ApiKey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (OAuth2) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<List<TrackerTree>>("/v3/trackers/tree", localVarRequestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);

            // No ApiResult logging happens on this path; only the exception factory decides
            // whether the call fails.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("ListTrackerTree", localVarResponse);
                if (exception != null) throw exception;
            }

            return localVarResponse;
        }

        /// <summary>
        /// Updates Tracker tree structure
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="trackerTree"></param>
        /// <param name="workingSetId"> (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>JsonView</returns>
        public JsonView UpdateTrackerTree(int projectId, List<TrackerTree> trackerTree, int? workingSetId = default(int?), int operationIndex = 0)
        {
            // Returns the body only. A null trackerTree is rejected inside the call with an
            // ApiException carrying code 400, raised before any request is sent.
            ApiResponse<JsonView> localVarResponse = UpdateTrackerTreeWithHttpInfo(projectId, trackerTree, workingSetId);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Updates Tracker tree structure
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="trackerTree"></param>
        /// <param name="workingSetId"> (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of JsonView</returns>
        public ApiResponse<JsonView> UpdateTrackerTreeWithHttpInfo(int projectId, List<TrackerTree> trackerTree, int? workingSetId = default(int?), int operationIndex = 0)
        {
			String logMessage = "";
            logMessage += "projectId:" + projectId.ToString() + ", ";
            // The list is logged via ToString, which gives the type name rather than its contents.
            // A null list contributes an empty value, because the null check follows.
            logMessage += "trackerTree:" + (trackerTree == null ? null : trackerTree.ToString()) + ", ";
            // verify the required parameter 'trackerTree' is set
            if (trackerTree == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'trackerTree' when calling TrackerTreeApi->UpdateTrackerTree");
            // Appending continues after the null check, so the log message is only written for
            // calls that passed validation.
            logMessage += "workingSetId:" + workingSetId.ToString() + ", ";
			if (logMessage.Length >= 2) logMessage = logMessage.Substring(0, logMessage.Length - 2);
			// Written before the request. A missing trackerTree has already thrown by this point,
			// so it never appears in this log.
			_apiLogger.Debug("[OpenAPI] TrackerTreeApi.UpdateTrackerTree(" + logMessage + ");");

            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            // A body is sent here, so a JSON content type is declared. The GET above has an empty
            // list at this point.
            String[] _contentTypes = new String[] {
                    "application/json"
                };

            // to determine the Accept header
            String[] _accepts = new String[] {
                    "application/json"
                };

            // to determine the Content-Type header
            String localVarHttpContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarHttpContentType != null)
                localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarHttpContentType);

            // to determine the Accept header
            String localVarHttpHeaderAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarHttpHeaderAccept != null)
                localVarRequestOptions.HeaderParameters.Add("Accept", localVarHttpHeaderAccept);

            // projectId is always sent as a query parameter, even though the tree itself travels
            // in the body. workingSetId is added only when it has a value.
            localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "projectId", projectId));
            if (workingSetId != null)
                localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "workingSetId", workingSetId));
            // The list becomes the request body. An empty list is still sent, because only null is
            // rejected.
            localVarRequestOptions.Data = trackerTree;
            
            localVarRequestOptions.Operation = "TrackerTreeApi.UpdateTrackerTree";
            localVarRequestOptions.OperationIndex = operationIndex;
            
            // authentication (BasicAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password)
                && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization")) {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            
            // authentication (ApiKey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (OAuth2) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

					// POSTs to the update endpoint. As with the list call, the result is logged
					// before any exception is thrown.
					ApiResponse<JsonView> localVarResponse = this.Client.Post<JsonView>("/v3/trackers/tree/update", localVarRequestOptions, this.Configuration);
					var localVarStatusCode = localVarResponse.StatusCode;
					string resultToLog = Newtonsoft.Json.JsonConvert.SerializeObject(localVarResponse.Content);
					if (ExceptionFactory != null)
					{
                        // The operation name passed to the factory is the method name, not the
                        // "TrackerTreeApi." prefixed value placed in the request options.
                        Exception exception = ExceptionFactory("UpdateTrackerTree", localVarResponse);
						AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<string> apiResult = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<string>(localVarStatusCode, localVarResponse.Headers, resultToLog, localVarResponse.RawContent);
						_apiLogger.Debug("[OpenAPI] ApiResult: " + Newtonsoft.Json.JsonConvert.SerializeObject(apiResult, Newtonsoft.Json.Formatting.None));
						if (exception != null)
						{
							throw exception;
						}
					}
					// Returns the full response, including the JsonView body the server sent back.
					return localVarResponse;
        }

        /// <summary>
        /// Updates Tracker tree structure
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="trackerTree"></param>
        /// <param name="workingSetId"> (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of JsonView</returns>
        public async System.Threading.Tasks.Task<JsonView> UpdateTrackerTreeAsync(int projectId, List<TrackerTree> trackerTree, int? workingSetId = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // Forwards operationIndex and the cancellation token to the HTTP-level variant.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<JsonView> localVarResponse = await UpdateTrackerTreeWithHttpInfoAsync(projectId, trackerTree, workingSetId, operationIndex, cancellationToken).ConfigureAwait(false);
            return localVarResponse.Data;

        }

        /// <summary>
        /// Updates Tracker tree structure
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="trackerTree"></param>
        /// <param name="workingSetId"> (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (JsonView)</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<JsonView>> UpdateTrackerTreeWithHttpInfoAsync(int projectId, List<TrackerTree> trackerTree, int? workingSetId = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // verify the required parameter 'trackerTree' is set
            if (trackerTree == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'trackerTree' when calling TrackerTreeApi->UpdateTrackerTree");

            // Validation has already run above, before any request options are built. This path
            // writes no call log.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            String[] _contentTypes = new String[] {
                    "application/json"
                };

            // to determine the Accept header
            String[] _accepts = new String[] {
                    "application/json"
                };

            // to determine the Content-Type header
            String localVarHttpContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarHttpContentType != null)
                localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarHttpContentType);

            // to determine the Accept header
            String localVarHttpHeaderAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarHttpHeaderAccept != null)
                localVarRequestOptions.HeaderParameters.Add("Accept", localVarHttpHeaderAccept);

            localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "projectId", projectId));
            if (workingSetId != null)
                localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "workingSetId", workingSetId));
            // The body is set the same way as in the synchronous variant, with the same JSON
            // content type.
            localVarRequestOptions.Data = trackerTree;

            localVarRequestOptions.Operation = "TrackerTreeApi.UpdateTrackerTree";
            localVarRequestOptions.OperationIndex = operationIndex;
            
            // authentication (BasicAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password)
                && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization")) {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            
            // authentication (ApiKey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (OAuth2) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PostAsync<JsonView>("/v3/trackers/tree/update", localVarRequestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);

            // A null factory means no status-based exception is raised, and the response is
            // returned as received.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("UpdateTrackerTree", localVarResponse);
                if (exception != null) throw exception;
            }

            return localVarResponse;
        }

    }
}

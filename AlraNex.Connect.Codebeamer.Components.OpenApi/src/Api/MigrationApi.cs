using System;
using System.Net;
using Newtonsoft.Json;
using NLog;
using Polly;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial class MigrationApi : IMigrationApi, IMigrationApiSync, MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor, IMigrationApiAsync
    {
        /// <summary>
        /// All request and result debug lines from this class go to this one named logger, so
        /// turning it down or off silences both the call and the result logging.
        /// </summary>
        private static readonly Logger _apiLogger = LogManager.GetLogger("ExtendedApiLogger");

        /// <summary>
        /// Initializes a new instance of the <see cref="MigrationApi"/> class.
        /// </summary>
        /// <returns></returns>
        public MigrationApi() : this((string)null)
        {
            
        }

        /// <summary>
        /// Until a constructor runs, the factory returns null for every response, which means no
        /// response is turned into an exception.
        /// </summary>
        private Client.ExceptionFactory _exceptionFactory = (_, _) => null;

        /// <summary>
        /// Initializes a new instance of the <see cref="MigrationApi"/> class
        /// using Configuration object
        /// </summary>
        /// <param name="basePath"></param>
        /// <returns></returns>
        public MigrationApi(String basePath)
        {
            // The per-instance configuration is merged over the global instance. With the
            // parameterless constructor, basePath is null here.
            this.Configuration = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.MergeConfigurations(
                AlraNex.Connect.Codebeamer.Components.OpenApi.Client.GlobalConfiguration.Instance,
                new Client.Configuration { BasePath = basePath }
            );
            // The sync and async clients are built from the merged base path, not from the raw
            // basePath argument.
            this.Client = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(this.Configuration.BasePath);
            // This is a separate client instance, so replacing Client later leaves async calls on
            // the original one.
            this.AsynchronousClient = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(this.Configuration.BasePath);
            this.ExceptionFactory = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MigrationApi"/> class
        /// using a Configuration object.
        /// </summary>
        /// <param name="configuration">An instance of Configuration.</param>
        /// <returns></returns>
        public MigrationApi(Client.Configuration configuration)
        {
            // This is checked before merging so a null never reaches MergeConfigurations.
            if (configuration == null) throw new ArgumentNullException("configuration");

            this.Configuration = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.MergeConfigurations(
                AlraNex.Connect.Codebeamer.Components.OpenApi.Client.GlobalConfiguration.Instance,
                configuration
            );
            this.Client = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(this.Configuration.BasePath);
            this.AsynchronousClient = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(this.Configuration.BasePath);
            ExceptionFactory = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MigrationApi"/> class
        /// using a client instance.
        /// </summary>
        /// <param name="client"></param>
        /// <param name="asyncClient"></param>
        /// <param name="configuration"></param>
        /// <returns></returns>
        public MigrationApi(
            MelteBex.Components.Codebeamer.OpenApi.Client.ISynchronousClient client,
            MelteBex.Components.Codebeamer.OpenApi.Client.IAsynchronousClient asyncClient,
            Client.IReadableConfiguration configuration)
        {
            if (client == null) throw new ArgumentNullException("client");
            if (asyncClient == null) throw new ArgumentNullException("asyncClient");
            if (configuration == null) throw new ArgumentNullException("configuration");

            // Injected clients and configuration are used as given, with no merge against the
            // global configuration.
            this.Client = client;
            this.AsynchronousClient = asyncClient;
            this.Configuration = configuration;
            this.ExceptionFactory = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An IAsynchronousClient
        /// </summary>
        /// <value>An instance of the IAsynchronousClient</value>
        public MelteBex.Components.Codebeamer.OpenApi.Client.IAsynchronousClient AsynchronousClient { get; set; }

        /// <summary>
        /// An ISynchronousClient
        /// </summary>
        /// <value>An instance of the ISynchronousClient</value>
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
        public Client.IReadableConfiguration Configuration { get; set; }

        /// <summary>
        /// Provides a factory method hook for the creation of exceptions.
        /// </summary>
        public Client.ExceptionFactory ExceptionFactory
        {
            // A multicast delegate is rejected because each handler could produce a different
            // exception and only one can be thrown.
            get
            {
                // Any caller that reads ExceptionFactory hits this check, so a combined delegate
                // fails on the next call rather than when it is assigned.
                if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
                {
                    throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
                }
                return _exceptionFactory;
            }
            // Setting null turns off exception mapping. Calls then return the response whatever
            // the status code.
            set { _exceptionFactory = value; }
        }

        /// <summary>
        /// Migrate attachments Migrate attachment description from XML source to codebeamer.  The migration will be done asynchronously,  so in the response, only the start result of the process will come back, but not the actual result.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentMigrationRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns></returns>
        public void MigrateAttachments(Model.AttachmentMigrationRequest attachmentMigrationRequest, int operationIndex = 0)
        {
            // Only the request is passed on, so the supplied operationIndex does not reach this
            // call; the callee's default of 0 is used.
            MigrateAttachmentsWithHttpInfo(attachmentMigrationRequest);
        }

        /// <summary>
        /// Migrate attachments Migrate attachment description from XML source to codebeamer.  The migration will be done asynchronously,  so in the response, only the start result of the process will come back, but not the actual result.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentMigrationRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of Object(void)</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Object> MigrateAttachmentsWithHttpInfo(Model.AttachmentMigrationRequest attachmentMigrationRequest, int operationIndex = 0)
        {
            // The argument text is built before the null check. A null request throws before
            // anything is logged.
            var logTemplate = "";
            logTemplate += $"attachmentMigrationRequest:{attachmentMigrationRequest?.ToString()}, ";

            // verify the required parameter 'attachmentMigrationRequest' is set
            if (attachmentMigrationRequest == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'attachmentMigrationRequest' when calling MigrationApi->MigrateAttachments");
            
            // Trims the trailing ", " separator. For example, "attachmentMigrationRequest:X, " (30
            // characters) becomes the 28-character "attachmentMigrationRequest:X".
            if (logTemplate.Length >= 2) logTemplate = logTemplate.Substring(0, logTemplate.Length - 2);
            _apiLogger.Debug($"[OpenAPI] MigrationApi.MigrateAttachments({logTemplate});");

            // A fresh options object per call keeps headers and data from one request out of the
            // next.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions requestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            String[] _contentTypes = new String[] {
                "application/json",
            };
            String[] _accepts = new String[] {
                "application/json",
            };

            // The header is only added when a content type was selected. A null selection leaves
            // the header off rather than adding an empty value.
            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null) requestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            // The same rule applies to Accept: no header is added when nothing was selected.
            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null) requestOptions.HeaderParameters.Add("Accept", localVarAccept);

            requestOptions.Data = attachmentMigrationRequest;
            // The operation name and index travel with the request so the client and the exception
            // factory can tell calls apart.
            requestOptions.Operation = "MigrationApi.MigrateAttachments";
            requestOptions.OperationIndex = operationIndex;

            // authentication (BasicAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password) && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            // authentication (ApiKey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                requestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (Bearer) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken)
              && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            // make the HTTP request
            var downloadResponse = this.Client.Post<Object>("/v3/migration/attachment", requestOptions, this.Configuration);
            // The status code is captured here for the logged result object built below.
            var statusCode = downloadResponse.StatusCode;
            
            
            // The response body is serialized back to JSON text only for logging.
            var content = JsonConvert.SerializeObject(downloadResponse.Content);
            
            if (ExceptionFactory != null)
            {
                // The factory is called with the public method name, not the request's Operation
                // string.
                Exception exception = ExceptionFactory("MigrateAttachments", downloadResponse);
                var apiResponse = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<string>(statusCode,
                    downloadResponse.Headers, content, downloadResponse.RawContent);
                // The result is logged before any exception is thrown, so failed calls still leave
                // a log entry with status, headers and body.
                _apiLogger.Debug($"[OpenAPI] ApiResult: {JsonConvert.SerializeObject(apiResponse, Formatting.None)}");
                if (exception != null) throw exception;
            }

            // The untyped response is returned unchanged. The serialized copy is only for logging.
            return downloadResponse;
        }

        
        
        /// <summary>
        /// Migrate attachments Migrate attachment description from XML source to codebeamer.  The migration will be done asynchronously,  so in the response, only the start result of the process will come back, but not the actual result.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentMigrationRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of void</returns>
        public async System.Threading.Tasks.Task MigrateAttachmentsAsync(Model.AttachmentMigrationRequest attachmentMigrationRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
        {
            // Unlike the sync wrapper, this forwards operationIndex and the cancellation token.
            await MigrateAttachmentsWithHttpInfoAsync(attachmentMigrationRequest, operationIndex, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Migrate attachments Migrate attachment description from XML source to codebeamer.  The migration will be done asynchronously,  so in the response, only the start result of the process will come back, but not the actual result.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentMigrationRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Object>> MigrateAttachmentsWithHttpInfoAsync(Model.AttachmentMigrationRequest attachmentMigrationRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
        {
            // verify the required parameter 'attachmentMigrationRequest' is set
            if (attachmentMigrationRequest == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'attachmentMigrationRequest' when calling MigrationApi->MigrateAttachments");

            // The async path builds the same headers and authentication as the sync path but
            // writes no debug log entries.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions requestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            String[] _contentTypes = new String[] {
                "application/json",
            };
            String[] _accepts = new String[] {
                "application/json",
            };

            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null) requestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null) requestOptions.HeaderParameters.Add("Accept", localVarAccept);

            requestOptions.Data = attachmentMigrationRequest;
            requestOptions.Operation = "MigrationApi.MigrateAttachments";
            requestOptions.OperationIndex = operationIndex;

            // authentication (BasicAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password) && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            // authentication (ApiKey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                requestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (Bearer) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken)
              && !requestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                requestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }

            // make the HTTP request
            var downloadResponse = await this.AsynchronousClient.PostAsync<Object>("/v3/migration/attachment", requestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);

            // A null factory returns the response as is. Otherwise the factory decides whether the
            // status becomes an exception.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("MigrateAttachments", downloadResponse);
                if (exception != null) throw exception;
            }

            return downloadResponse;
        }

    }
}

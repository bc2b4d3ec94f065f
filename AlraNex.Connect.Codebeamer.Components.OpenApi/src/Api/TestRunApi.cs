using System;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// 
    /// </summary>
    public class TestRunApi : ITestRunApi
    {
        /// <summary>
        /// The logger that handles API request/response logging
        /// </summary>
        private static readonly NLog.Logger _apiLogger = NLog.LogManager.GetLogger("ExtendedApiLogger");

        /// <summary>
        /// Initializes a new instance of the <see cref="TestRunApi"/> class.
        /// </summary>
        /// <returns></returns>
        public TestRunApi() : this((string)null)
        {
        }

        /// <summary>
        /// This placeholder factory never reports an error. Every constructor replaces it with
        /// Configuration.DefaultExceptionFactory, so it only applies if ExceptionFactory is later
        /// set back to this kind of delegate.
        /// </summary>
        private AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// Initializes a new instance of the <see cref="TestRunApi"/> class
        /// using the given base path
        /// </summary>
        /// <param name="basePath"></param>
        /// <returns></returns>
        public TestRunApi(string basePath)
        {
            // Values from basePath take precedence over GlobalConfiguration.Instance only as far
            // as MergeConfigurations lets them. A null basePath leaves the global base path in
            // effect.
            this.Configuration = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.MergeConfigurations(
                AlraNex.Connect.Codebeamer.Components.OpenApi.Client.GlobalConfiguration.Instance,
                new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration { BasePath = basePath }
            );
            // The synchronous and asynchronous clients are two separate instances built from the
            // same merged base path. Replacing one through its property does not affect the other.
            this.Client = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(this.Configuration.BasePath);
            this.AsynchronousClient = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(this.Configuration.BasePath);
            // The default factory is what turns an error response into a thrown exception. Without
            // it, failed calls would return their response as if they had succeeded.
            this.ExceptionFactory = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TestRunApi"/> class
        /// using a Configuration object
        /// </summary>
        /// <param name="configuration"></param>
        /// <returns></returns>
        public TestRunApi(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration configuration)
        {
            // The check comes before the merge so a missing configuration fails here with a clear
            // parameter name.
            if (configuration == null) throw new ArgumentNullException("configuration");

            // The passed configuration is merged with the global one, so this instance does not
            // keep the caller's object itself. Later changes to that object are not seen.
            this.Configuration = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.MergeConfigurations(
                AlraNex.Connect.Codebeamer.Components.OpenApi.Client.GlobalConfiguration.Instance,
                configuration
            );
            // Both clients are built from the merged base path, not from configuration.BasePath
            // directly.
            this.Client = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(this.Configuration.BasePath);
            this.AsynchronousClient = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(this.Configuration.BasePath);
            this.ExceptionFactory = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TestRunApi"/> class
        /// using the given clients and configuration
        /// </summary>
        /// <param name="client"></param>
        /// <param name="asyncClient"></param>
        /// <param name="configuration"></param>
        /// <returns></returns>
        public TestRunApi(MelteBex.Components.Codebeamer.OpenApi.Client.ISynchronousClient client, MelteBex.Components.Codebeamer.OpenApi.Client.IAsynchronousClient asyncClient, AlraNex.Connect.Codebeamer.Components.OpenApi.Client.IReadableConfiguration configuration)
        {
            if (client == null) throw new ArgumentNullException("client");
            if (asyncClient == null) throw new ArgumentNullException("asyncClient");
            if (configuration == null) throw new ArgumentNullException("configuration");

            // Here the supplied clients and configuration are used exactly as given, with no merge
            // against the global configuration. Any credentials must therefore already be in this
            // configuration.
            this.Client = client;
            this.AsynchronousClient = asyncClient;
            this.Configuration = configuration;
            this.ExceptionFactory = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Gets or sets the async API client.
        /// </summary>
        /// <value>An instance of the ApiClient</value>
        public MelteBex.Components.Codebeamer.OpenApi.Client.IAsynchronousClient AsynchronousClient { get; set; }

        /// <summary>
        /// Gets or sets the API client.
        /// </summary>
        /// <value>An instance of the ApiClient</value>
        public MelteBex.Components.Codebeamer.OpenApi.Client.ISynchronousClient Client { get; set; }

        /// <summary>
        /// Gets the base path of the API client.
        /// </summary>
        /// <value>The base path</value>
        public String GetBasePath()
        {
            // This reads the configuration's base path, not the clients'. After Client or
            // AsynchronousClient is replaced, the value may differ from where requests are
            // actually sent.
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
                // Only one exception can be returned per response, so a multicast delegate is
                // rejected on every read rather than having all but its last result silently
                // dropped.
                if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
                {
                    // The check is made on read, not on set. A multicast delegate can be assigned,
                    // and the next API call then fails at this point.
                    throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
                }
                return _exceptionFactory;
            }
            set { _exceptionFactory = value; }
        }

        /// <summary>
        /// Method for create a test run from test cases in a tracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="testRunTrackerId"></param>
        /// <param name="createTestRunRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>TrackerItem</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem CreateTestRunForTestCase(int testRunTrackerId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.CreateTestRunRequest createTestRunRequest, int operationIndex = 0)
        {
            // Only the payload is returned. The status code and headers stay in the ApiResponse,
            // which is available through the WithHttpInfo variant.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem> localVarResponse = CreateTestRunForTestCaseWithHttpInfo(testRunTrackerId, createTestRunRequest);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Method for create a test run from test cases in a tracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="testRunTrackerId"></param>
        /// <param name="createTestRunRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of TrackerItem</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem> CreateTestRunForTestCaseWithHttpInfo(int testRunTrackerId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.CreateTestRunRequest createTestRunRequest, int operationIndex = 0)
        {
            // verify the required parameter 'createTestRunRequest' is set

            string dump;
            // The parameter dump is built before the null check. A null request therefore appears
            // as an empty value, although the method throws before anything is logged.
            dump = "";
            dump += "testRunTrackerId:" + testRunTrackerId + ", ";
            // The null-conditional turns a null request into an empty string, so building the dump
            // itself never throws.
            dump += "createTestRunRequest:" + createTestRunRequest?.ToString() + ", ";

            // A null body is rejected locally with status 400 before any HTTP traffic, so it looks
            // to callers like a server-side bad request.
            if (createTestRunRequest == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'createTestRunRequest' when calling TestRunApi->CreateTestRunForTestCase");

            // This removes the trailing ", " left by the last entry. For example,
            // "testRunTrackerId:7, createTestRunRequest:R, " becomes "testRunTrackerId:7,
            // createTestRunRequest:R". The length guard keeps Substring from going negative on an
            // empty dump.
            if (dump.Length >= 2)
                dump = dump.Substring(0, dump.Length - 2);

            // The request body is written through its ToString, so whatever that method exposes
            // ends up in the "ExtendedApiLogger" output at Debug level.
            _apiLogger.Debug($"[OpenAPI] TestRunApi.CreateTestRunForTestCase({dump});");

            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            string[] _contentTypes = new string[] {
                "application/json"
            };
            string[] _accepts = new string[] {
                "application/json"
            };

            // SelectHeaderContentType may return null. In that case no Content-Type header is
            // added and the client decides how the body is sent.
            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null) localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null) localVarRequestOptions.HeaderParameters.Add("Accept", localVarAccept);


            // The key must match the {testRunTrackerId} placeholder in the path passed to Post, or
            // the placeholder is not replaced.
            localVarRequestOptions.PathParameters.Add("testRunTrackerId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(testRunTrackerId)); // path parameter
            localVarRequestOptions.Data = createTestRunRequest;
            // The operation name and index go with the request options so that the client and
            // configuration can tell the calls apart. The text is kept identical in the async
            // variant.
            localVarRequestOptions.Operation = "TestRunApi.CreateTestRunForTestCase";
            localVarRequestOptions.OperationIndex = operationIndex;

            // authentication (BasicAuth) required
            // http basic authentication required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || (!String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization")))
            {
                // Because && binds tighter than ||, a non-empty Username always adds Basic auth.
                // The existing-header check applies only when just a Password is set. The value is
                // "Basic " followed by Base64 of "user:password". An empty user gives ":password".
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }

            // authentication (apiKey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // This runs after Basic auth without checking for an existing Authorization
                // header. With both a username and an API key configured, two Authorization
                // entries are added, and the outcome depends on how HeaderParameters handles a
                // repeated key.
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (implicitOauth) required
            if (!String.IsNullOrEmpty(Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                // The bearer token is the lowest-priority scheme. It is added only when neither
                // Basic auth nor an API key has already set Authorization.
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + Configuration.AccessToken);
            }

            // make the HTTP request

            var localVarResponse = this.Client.Post<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem>("/v3/trackers/{testRunTrackerId}/testruns", localVarRequestOptions, this.Configuration);
            // With no factory set, an error response is returned to the caller like any other, and
            // its status must be checked on the result.
            if (ExceptionFactory != null)
            {
                // The factory runs before the response is logged, but its exception is thrown only
                // after logging. Failing calls therefore still leave a Debug record of status,
                // headers and content.
                var exception = ExceptionFactory("CreateTestRunForTestCase", localVarResponse);
                // The Content is re-serialized to a JSON string so the logged ApiResult has a
                // uniform string payload whatever the response type was.
                var apiResult = new ApiResponse<string>(localVarResponse.StatusCode, localVarResponse.Headers, Newtonsoft.Json.JsonConvert.SerializeObject(localVarResponse.Content), localVarResponse.RawContent);
                // Only the synchronous methods log the request and result. The async variants send
                // the same request without any entries in this logger.
                _apiLogger.Debug($"[OpenAPI] ApiResult: {Newtonsoft.Json.JsonConvert.SerializeObject(apiResult, Newtonsoft.Json.Formatting.None)}");
                if (exception != null)
                {
                    throw exception;
                }
            }

            // The response is returned with its typed Data, which is null when the body could not
            // be read as a TrackerItem.
            return localVarResponse;
        }

        /// <summary>
        /// Method for create a test run from test cases in a tracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="testRunTrackerId"></param>
        /// <param name="createTestRunRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItem</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem> CreateTestRunForTestCaseAsync(int testRunTrackerId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.CreateTestRunRequest createTestRunRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // ConfigureAwait(false) keeps the continuation off the caller's synchronization
            // context, so callers blocking on this task from a UI thread do not deadlock on it.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem> localVarResponse = await CreateTestRunForTestCaseWithHttpInfoAsync(testRunTrackerId, createTestRunRequest, operationIndex, cancellationToken).ConfigureAwait(false);
            return localVarResponse.Data;

        }

        /// <summary>
        /// Method for create a test run from test cases in a tracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="testRunTrackerId"></param>
        /// <param name="createTestRunRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItem)</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem>> CreateTestRunForTestCaseWithHttpInfoAsync(int testRunTrackerId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.CreateTestRunRequest createTestRunRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // verify the required parameter 'createTestRunRequest' is set
            if (createTestRunRequest == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'createTestRunRequest' when calling TestRunApi->CreateTestRunForTestCase");

            // This sends the same request as CreateTestRunForTestCaseWithHttpInfo but without the
            // parameter dump or result logging.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            string[] _contentTypes = new string[] {
                "application/json"
            };
            string[] _accepts = new string[] {
                "application/json"
            };

            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null) localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null) localVarRequestOptions.HeaderParameters.Add("Accept", localVarAccept);


            // The value is converted through ParameterToString so it is formatted the same way as
            // in the synchronous variant.
            localVarRequestOptions.PathParameters.Add("testRunTrackerId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(testRunTrackerId)); // path parameter
            localVarRequestOptions.Data = createTestRunRequest;
            localVarRequestOptions.Operation = "TestRunApi.CreateTestRunForTestCase";
            localVarRequestOptions.OperationIndex = operationIndex;

            // authentication (BasicAuth) required
            // http basic authentication required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                // This condition has no inner parentheses, but since && binds tighter than || it
                // evaluates the same as the synchronous form: a username always adds Basic auth.
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }

            // authentication (apiKey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // As in the synchronous path, an API key is added even when Basic auth has already
                // set Authorization.
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (implicitOauth) required
            if (!String.IsNullOrEmpty(Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + Configuration.AccessToken);
            }

            // make the HTTP request

            var localVarResponse = await this.AsynchronousClient.PostAsync<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem>("/v3/trackers/{testRunTrackerId}/testruns", localVarRequestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);

            // Cancellation surfaces as an exception from the awaited PostAsync before this point
            // is reached, so the factory sees only completed responses.
            if (ExceptionFactory != null)
            {
                var exception = ExceptionFactory("CreateTestRunForTestCase", localVarResponse);
                if (exception != null) throw exception;
            }

            return localVarResponse;
        }

        /// <summary>
        /// Method for create a test run from test set(s) in a tracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="testRunTrackerId"></param>
        /// <param name="createTestRunFromTestSetsRequest">Map/List of objects with the information for creating test run. For each test run only have a single test set has to be passed. In case of cross projects &#e.g. test run created test a shared project and test sets from project{n} &#the field needs to be filled. The key can be a number &#including the negative one, which indicates that the annotation has to be unique. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>TestRunResult</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TestRunResult CreateTestRunForTestSets(int testRunTrackerId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.CreateTestRunFromTestSetsRequest createTestRunFromTestSetsRequest, int operationIndex = 0)
        {
            // This returns only the TestRunResult payload. The status and headers are dropped
            // here.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TestRunResult> localVarResponse = CreateTestRunForTestSetsWithHttpInfo(testRunTrackerId, createTestRunFromTestSetsRequest);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Method for create a test run from test set(s) in a tracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="testRunTrackerId"></param>
        /// <param name="createTestRunFromTestSetsRequest">Map/List of objects with the information for creating test run. For each test run only have a single test set has to be passed. In case of cross projects &#e.g. test run created test a shared project and test sets from project{n} &#the field needs to be filled. The key can be a number &#including the negative one, which indicates that the annotation has to be unique. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of TestRunResult</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TestRunResult> CreateTestRunForTestSetsWithHttpInfo(int testRunTrackerId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.CreateTestRunFromTestSetsRequest createTestRunFromTestSetsRequest, int operationIndex = 0)
        {
            // verify the required parameter 'createTestRunFromTestSetsRequest' is set

            string dump;
            // The dump is built before validation, so a null request is shown as empty rather than
            // causing an exception here.
            dump = "";
            dump += "testRunTrackerId:" + testRunTrackerId + ", ";
            dump += "createTestRunFromTestSetsRequest:" + createTestRunFromTestSetsRequest?.ToString() + ", ";

            // Although the parameter doc says optional, a null request is rejected locally with
            // status 400 and no request is sent.
            if (createTestRunFromTestSetsRequest == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'createTestRunFromTestSetsRequest' when calling TestRunApi->CreateTestRunForTestSets");

            // This trims the trailing ", " separator from the last entry. The guard avoids a
            // negative Substring length.
            if (dump.Length >= 2)
                dump = dump.Substring(0, dump.Length - 2);

            _apiLogger.Debug($"[OpenAPI] TestRunApi.CreateTestRunForTestSets({dump});");

            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            string[] _contentTypes = new string[] {
                "application/json"
            };
            string[] _accepts = new string[] {
                "application/json"
            };

            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null) localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null) localVarRequestOptions.HeaderParameters.Add("Accept", localVarAccept);


            // This fills the {testRunTrackerId} placeholder in the generatefromtestset path.
            localVarRequestOptions.PathParameters.Add("testRunTrackerId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(testRunTrackerId)); // path parameter
            localVarRequestOptions.Data = createTestRunFromTestSetsRequest;
            // The operation name matches the async variant so both are identified the same way.
            localVarRequestOptions.Operation = "TestRunApi.CreateTestRunForTestSets";
            localVarRequestOptions.OperationIndex = operationIndex;

            // authentication (BasicAuth) required
            // http basic authentication required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || (!String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization")))
            {
                // A non-empty username always adds Basic auth here. The header check applies only
                // when a password alone is set.
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }

            // authentication (apiKey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // Setting an API key along with a username leads to a second Authorization entry.
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (implicitOauth) required
            if (!String.IsNullOrEmpty(Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                // The bearer token is added only if no earlier scheme has already set
                // Authorization.
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + Configuration.AccessToken);
            }

            // make the HTTP request

            var localVarResponse = this.Client.Post<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TestRunResult>("/v3/trackers/{testRunTrackerId}/testruns/generatefromtestset", localVarRequestOptions, this.Configuration);
            if (ExceptionFactory != null)
            {
                // The exception is created first but held until the result has been logged, so
                // failures are recorded too.
                var exception = ExceptionFactory("CreateTestRunForTestSets", localVarResponse);
                // The response content is serialized to a string only for this log entry. The
                // returned response keeps its typed Data.
                var apiResult = new ApiResponse<string>(localVarResponse.StatusCode, localVarResponse.Headers, Newtonsoft.Json.JsonConvert.SerializeObject(localVarResponse.Content), localVarResponse.RawContent);
                _apiLogger.Debug($"[OpenAPI] ApiResult: {Newtonsoft.Json.JsonConvert.SerializeObject(apiResult, Newtonsoft.Json.Formatting.None)}");
                if (exception != null)
                {
                    throw exception;
                }
            }

            // A TestRunResult is returned, unlike the test-case path, which returns a single
            // TrackerItem.
            return localVarResponse;
        }

        /// <summary>
        /// Method for create a test run from test set(s) in a tracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="testRunTrackerId"></param>
        /// <param name="createTestRunFromTestSetsRequest">Map/List of objects with the information for creating test run. For each test run only have a single test set has to be passed. In case of cross projects &#e.g. test run created test a shared project and test sets from project{n} &#the field needs to be filled. The key can be a number &#including the negative one, which indicates that the annotation has to be unique. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TestRunResult</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TestRunResult> CreateTestRunForTestSetsAsync(int testRunTrackerId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.CreateTestRunFromTestSetsRequest createTestRunFromTestSetsRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // ConfigureAwait(false) avoids resuming on the caller's context. The cancellation
            // token is passed on to the HTTP call.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TestRunResult> localVarResponse = await CreateTestRunForTestSetsWithHttpInfoAsync(testRunTrackerId, createTestRunFromTestSetsRequest, operationIndex, cancellationToken).ConfigureAwait(false);
            return localVarResponse.Data;

        }

        /// <summary>
        /// Method for create a test run from test set(s) in a tracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="testRunTrackerId"></param>
        /// <param name="createTestRunFromTestSetsRequest">Map/List of objects with the information for creating test run. For each test run only have a single test set has to be passed. In case of cross projects &#e.g. test run created test a shared project and test sets from project{n} &#the field needs to be filled. The key can be a number &#including the negative one, which indicates that the annotation has to be unique. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TestRunResult)</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TestRunResult>> CreateTestRunForTestSetsWithHttpInfoAsync(int testRunTrackerId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.CreateTestRunFromTestSetsRequest createTestRunFromTestSetsRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // verify the required parameter 'createTestRunFromTestSetsRequest' is set
            if (createTestRunFromTestSetsRequest == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'createTestRunFromTestSetsRequest' when calling TestRunApi->CreateTestRunForTestSets");

            // Apart from logging, this builds the request exactly as the synchronous test-set
            // variant does.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            string[] _contentTypes = new string[] {
                "application/json"
            };
            string[] _accepts = new string[] {
                "application/json"
            };

            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null) localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null) localVarRequestOptions.HeaderParameters.Add("Accept", localVarAccept);


            // The key has to match the placeholder in the generatefromtestset path.
            localVarRequestOptions.PathParameters.Add("testRunTrackerId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(testRunTrackerId)); // path parameter
            localVarRequestOptions.Data = createTestRunFromTestSetsRequest;
            localVarRequestOptions.Operation = "TestRunApi.CreateTestRunForTestSets";
            localVarRequestOptions.OperationIndex = operationIndex;

            // authentication (BasicAuth) required
            // http basic authentication required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                // Precedence is the same as in the synchronous variant: a username always triggers
                // Basic auth.
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }

            // authentication (apiKey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // The API key is added without checking for an existing Authorization entry.
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (implicitOauth) required
            if (!String.IsNullOrEmpty(Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                // The bearer token is the fallback when no other Authorization value has been set.
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + Configuration.AccessToken);
            }

            // make the HTTP request

            var localVarResponse = await this.AsynchronousClient.PostAsync<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TestRunResult>("/v3/trackers/{testRunTrackerId}/testruns/generatefromtestset", localVarRequestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);

            // Only responses that the factory classifies as errors are thrown. All others are
            // returned unchanged.
            if (ExceptionFactory != null)
            {
                var exception = ExceptionFactory("CreateTestRunForTestSets", localVarResponse);
                if (exception != null) throw exception;
            }

            return localVarResponse;
        }

        /// <summary>
        /// Method for set the result of a test run
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="testRunId"></param>
        /// <param name="updateTestRunRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>TrackerItem</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem UpdateTestRunResult(int testRunId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.UpdateTestRunRequest updateTestRunRequest, int operationIndex = 0)
        {
            // Only the updated TrackerItem is returned. Use the WithHttpInfo variant to see the
            // status.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem> localVarResponse = UpdateTestRunResultWithHttpInfo(testRunId, updateTestRunRequest);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Method for set the result of a test run
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="testRunId"></param>
        /// <param name="updateTestRunRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of TrackerItem</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem> UpdateTestRunResultWithHttpInfo(int testRunId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.UpdateTestRunRequest updateTestRunRequest, int operationIndex = 0)
        {
            // verify the required parameter 'updateTestRunRequest' is set

            string dump;
            // The dump is built before the null check. A null request shows as an empty value, but
            // the method throws before logging it.
            dump = "";
            dump += "testRunId:" + testRunId + ", ";
            dump += "updateTestRunRequest:" + updateTestRunRequest?.ToString() + ", ";

            // A null update is rejected locally with status 400, and no PUT is sent.
            if (updateTestRunRequest == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'updateTestRunRequest' when calling TestRunApi->UpdateTestRunResult");

            // This drops the final ", " separator. For example, "testRunId:3,
            // updateTestRunRequest:U, " becomes "testRunId:3, updateTestRunRequest:U".
            if (dump.Length >= 2)
                dump = dump.Substring(0, dump.Length - 2);

            _apiLogger.Debug($"[OpenAPI] TestRunApi.UpdateTestRunResult({dump});");

            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            string[] _contentTypes = new string[] {
                "application/json"
            };
            string[] _accepts = new string[] {
                "application/json"
            };

            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null) localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null) localVarRequestOptions.HeaderParameters.Add("Accept", localVarAccept);


            // The key fills {testRunId} in "/v3/testruns/{testRunId}". This is the test run
            // itself, not its tracker.
            localVarRequestOptions.PathParameters.Add("testRunId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(testRunId)); // path parameter
            localVarRequestOptions.Data = updateTestRunRequest;
            // The operation name matches the async variant.
            localVarRequestOptions.Operation = "TestRunApi.UpdateTestRunResult";
            localVarRequestOptions.OperationIndex = operationIndex;

            // authentication (BasicAuth) required
            // http basic authentication required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                // A username always adds Basic auth. The existing-header check covers only the
                // password-only case.
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }

            // authentication (apiKey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // The API key is added even after Basic auth has set Authorization.
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (implicitOauth) required
            if (!String.IsNullOrEmpty(Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                // The bearer token is used only when no other scheme has set Authorization.
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + Configuration.AccessToken);
            }

            // make the HTTP request

            var localVarResponse = this.Client.Put<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem>("/v3/testruns/{testRunId}", localVarRequestOptions, this.Configuration);
            // This is a PUT, so the response is the updated test run item. Error handling follows
            // the same pattern as the POST methods.
            if (ExceptionFactory != null)
            {
                // The exception is created now but thrown only after the result is logged.
                var exception = ExceptionFactory("UpdateTestRunResult", localVarResponse);
                // The content is serialized to a string for the log entry only.
                var apiResult = new ApiResponse<string>(localVarResponse.StatusCode, localVarResponse.Headers, Newtonsoft.Json.JsonConvert.SerializeObject(localVarResponse.Content), localVarResponse.RawContent);
                _apiLogger.Debug($"[OpenAPI] ApiResult: {Newtonsoft.Json.JsonConvert.SerializeObject(apiResult, Newtonsoft.Json.Formatting.None)}");
                if (exception != null)
                {
                    throw exception;
                }
            }

            // The typed response is returned unchanged when the factory reports no error.
            return localVarResponse;
        }

        /// <summary>
        /// Method for set the result of a test run
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="testRunId"></param>
        /// <param name="updateTestRunRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItem</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem> UpdateTestRunResultAsync(int testRunId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.UpdateTestRunRequest updateTestRunRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // The cancellation token and operationIndex are passed through to the HTTP call.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem> localVarResponse = await UpdateTestRunResultWithHttpInfoAsync(testRunId, updateTestRunRequest, operationIndex, cancellationToken).ConfigureAwait(false);
            return localVarResponse.Data;

        }

        /// <summary>
        /// Method for set the result of a test run
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="testRunId"></param>
        /// <param name="updateTestRunRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItem)</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem>> UpdateTestRunResultWithHttpInfoAsync(int testRunId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.UpdateTestRunRequest updateTestRunRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // verify the required parameter 'updateTestRunRequest' is set
            if (updateTestRunRequest == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'updateTestRunRequest' when calling TestRunApi->UpdateTestRunResult");

            // This builds the same PUT as the synchronous variant, without logging.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            string[] _contentTypes = new string[] {
                "application/json"
            };
            string[] _accepts = new string[] {
                "application/json"
            };

            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null) localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null) localVarRequestOptions.HeaderParameters.Add("Accept", localVarAccept);


            // The key fills the {testRunId} placeholder.
            localVarRequestOptions.PathParameters.Add("testRunId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(testRunId)); // path parameter
            localVarRequestOptions.Data = updateTestRunRequest;
            localVarRequestOptions.Operation = "TestRunApi.UpdateTestRunResult";
            localVarRequestOptions.OperationIndex = operationIndex;

            // authentication (BasicAuth) required
            // http basic authentication required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                // Same precedence as elsewhere: a username alone is enough to add Basic auth.
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }

            // authentication (apiKey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // The API key is added without checking for an existing Authorization entry.
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (implicitOauth) required
            if (!String.IsNullOrEmpty(Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                // The bearer token is the last fallback.
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + Configuration.AccessToken);
            }

            // make the HTTP request

            var localVarResponse = await this.AsynchronousClient.PutAsync<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem>("/v3/testruns/{testRunId}", localVarRequestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);

            // Only completed responses reach the factory. Cancellation is raised by PutAsync
            // instead.
            if (ExceptionFactory != null)
            {
                var exception = ExceptionFactory("UpdateTestRunResult", localVarResponse);
                if (exception != null) throw exception;
            }

            return localVarResponse;
        }

        /// <summary>
        /// Upload a test run result which represents the outcome data of an automated test
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="testRunTrackerId"></param>
        /// <param name="automatedTestRunRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>TrackerItem</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem UploadAutomatedTestResults(int testRunTrackerId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AutomatedTestRunRequest automatedTestRunRequest, int operationIndex = 0)
        {
            // Only the created TrackerItem is returned.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem> localVarResponse = UploadAutomatedTestResultsWithHttpInfo(testRunTrackerId, automatedTestRunRequest);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Upload a test run result which represents the outcome data of an automated test
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="testRunTrackerId"></param>
        /// <param name="automatedTestRunRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of TrackerItem</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem> UploadAutomatedTestResultsWithHttpInfo(int testRunTrackerId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AutomatedTestRunRequest automatedTestRunRequest, int operationIndex = 0)
        {
            // verify the required parameter 'automatedTestRunRequest' is set

            string dump;
            // The dump is built before validation. A null request appears as an empty value.
            dump = "";
            dump += "testRunTrackerId:" + testRunTrackerId + ", ";
            dump += "automatedTestRunRequest:" + automatedTestRunRequest?.ToString() + ", ";

            // A null upload is rejected locally with status 400, and no request is sent.
            if (automatedTestRunRequest == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'automatedTestRunRequest' when calling TestRunApi->UploadAutomatedTestResults");

            // This removes the trailing ", " from the last dump entry. The length guard protects
            // Substring.
            if (dump.Length >= 2)
                dump = dump.Substring(0, dump.Length - 2);

            _apiLogger.Debug($"[OpenAPI] TestRunApi.UploadAutomatedTestResults({dump});");

            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            string[] _contentTypes = new string[] {
                "application/json"
            };
            string[] _accepts = new string[] {
                "application/json"
            };

            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null) localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null) localVarRequestOptions.HeaderParameters.Add("Accept", localVarAccept);


            // This fills {testRunTrackerId} in the automatedtestruns path.
            localVarRequestOptions.PathParameters.Add("testRunTrackerId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(testRunTrackerId)); // path parameter
            localVarRequestOptions.Data = automatedTestRunRequest;
            // The operation name matches the async variant.
            localVarRequestOptions.Operation = "TestRunApi.UploadAutomatedTestResults";
            localVarRequestOptions.OperationIndex = operationIndex;

            // authentication (BasicAuth) required
            // http basic authentication required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || (!String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization")))
            {
                // A username always adds Basic auth. The header check applies only when a password
                // alone is set.
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }

            // authentication (apiKey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // An API key is added even if Basic auth has already set Authorization.
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (implicitOauth) required
            if (!String.IsNullOrEmpty(Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                // The bearer token is added only when Authorization is still unset.
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + Configuration.AccessToken);
            }

            // make the HTTP request

            var localVarResponse = this.Client.Post<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem>("/v3/trackers/{testRunTrackerId}/automatedtestruns", localVarRequestOptions, this.Configuration);
            if (ExceptionFactory != null)
            {
                // The exception is held until after logging so that failed uploads are still
                // recorded.
                var exception = ExceptionFactory("UploadAutomatedTestResults", localVarResponse);
                // The content is converted to a JSON string for the log entry only.
                var apiResult = new ApiResponse<string>(localVarResponse.StatusCode, localVarResponse.Headers, Newtonsoft.Json.JsonConvert.SerializeObject(localVarResponse.Content), localVarResponse.RawContent);
                _apiLogger.Debug($"[OpenAPI] ApiResult: {Newtonsoft.Json.JsonConvert.SerializeObject(apiResult, Newtonsoft.Json.Formatting.None)}");
                if (exception != null)
                {
                    throw exception;
                }
            }

            // The response is returned as-is when the factory reports no error.
            return localVarResponse;
        }

        /// <summary>
        /// Upload a test run result which represents the outcome data of an automated test
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="testRunTrackerId"></param>
        /// <param name="automatedTestRunRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItem</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem> UploadAutomatedTestResultsAsync(int testRunTrackerId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AutomatedTestRunRequest automatedTestRunRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // ConfigureAwait(false) and the token pass-through are the same as in the other async
            // wrappers.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem> localVarResponse = await UploadAutomatedTestResultsWithHttpInfoAsync(testRunTrackerId, automatedTestRunRequest, operationIndex, cancellationToken).ConfigureAwait(false);
            return localVarResponse.Data;

        }

        /// <summary>
        /// Upload a test run result which represents the outcome data of an automated test
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="testRunTrackerId"></param>
        /// <param name="automatedTestRunRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItem)</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem>> UploadAutomatedTestResultsWithHttpInfoAsync(int testRunTrackerId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AutomatedTestRunRequest automatedTestRunRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // verify the required parameter 'automatedTestRunRequest' is set
            if (automatedTestRunRequest == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'automatedTestRunRequest' when calling TestRunApi->UploadAutomatedTestResults");

            // This builds the same request as the synchronous upload, without logging.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            string[] _contentTypes = new string[] {
                "application/json"
            };
            string[] _accepts = new string[] {
                "application/json"
            };

            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null) localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null) localVarRequestOptions.HeaderParameters.Add("Accept", localVarAccept);


            // The key must match the placeholder in the automatedtestruns path.
            localVarRequestOptions.PathParameters.Add("testRunTrackerId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(testRunTrackerId)); // path parameter
            localVarRequestOptions.Data = automatedTestRunRequest;
            localVarRequestOptions.Operation = "TestRunApi.UploadAutomatedTestResults";
            localVarRequestOptions.OperationIndex = operationIndex;

            // authentication (BasicAuth) required
            // http basic authentication required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                // The precedence here evaluates the same as in the synchronous form.
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }

            // authentication (apiKey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // The API key is added without checking for an existing header.
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (implicitOauth) required
            if (!String.IsNullOrEmpty(Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                // The bearer token is used only when Authorization has not been set.
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + Configuration.AccessToken);
            }

            // make the HTTP request

            var localVarResponse = await this.AsynchronousClient.PostAsync<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem>("/v3/trackers/{testRunTrackerId}/automatedtestruns", localVarRequestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);

            // Only completed responses are passed to the factory.
            if (ExceptionFactory != null)
            {
                var exception = ExceptionFactory("UploadAutomatedTestResults", localVarResponse);
                if (exception != null) throw exception;
            }

            return localVarResponse;
        }

    }
}

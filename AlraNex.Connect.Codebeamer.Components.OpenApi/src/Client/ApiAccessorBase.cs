using System;
using AlraNex.Connect.Common.Authentication.Api;
using MelteBex.Components.Codebeamer.OpenApi.Client;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Client
{
    /// <summary>
    /// Plumbing shared by the API classes: clients, configuration, exception factory, and the request options every
    /// operation starts from (content type, accept and authentication headers).
    /// </summary>
    public abstract class ApiAccessorBase : IApiAccessor
    {
        /// <summary>
        /// The logger of the generated calls, as their neighbours use it: a rule for "ExtendedApiLogger" at Debug
        /// level shows every call's result.
        /// </summary>
        private static readonly NLog.Logger _apiLogger = NLog.LogManager.GetLogger("ExtendedApiLogger");

        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// For API classes that set the clients and configuration in their own constructor.
        /// </summary>
        protected ApiAccessorBase()
        {
        }

        /// <summary>
        /// Both clients are built from the global configuration merged with the connection values of an authentication
        /// provider; a timeout other than <c>default</c> replaces the provider's.
        /// </summary>
        protected ApiAccessorBase(IOpenApiConfiguration configuration, TimeSpan timeout = default)
        {
            this.Configuration = OpenApi.Client.Configuration.MergeConfigurationsOpenApi(GlobalConfiguration.Instance, configuration, timeout);
            this.Client = new ApiClient(this.Configuration.BasePath);
            this.AsynchronousClient = new ApiClient(this.Configuration.BasePath);
            this.ExceptionFactory = OpenApi.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Uses the given clients and configuration.
        /// </summary>
        protected ApiAccessorBase(ISynchronousClient client, IAsynchronousClient asyncClient, IReadableConfiguration configuration)
        {
            this.Client = client ?? throw new ArgumentNullException("client");
            this.AsynchronousClient = asyncClient ?? throw new ArgumentNullException("asyncClient");
            this.Configuration = configuration ?? throw new ArgumentNullException("configuration");
            this.ExceptionFactory = OpenApi.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// The client for accessing this underlying API asynchronously.
        /// </summary>
        public IAsynchronousClient AsynchronousClient { get; set; }

        /// <summary>
        /// The client for accessing this underlying API synchronously.
        /// </summary>
        public ISynchronousClient Client { get; set; }

        /// <summary>
        /// Gets or sets the configuration object
        /// </summary>
        public IReadableConfiguration Configuration { get; set; }

        /// <summary>
        /// Gets the base path of the API client.
        /// </summary>
        public string GetBasePath() => this.Configuration.BasePath;

        /// <summary>
        /// Provides a factory method hook for the creation of exceptions.
        /// </summary>
        public ExceptionFactory ExceptionFactory
        {
            get
            {
                if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
                    throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
                return _exceptionFactory;
            }
            set { _exceptionFactory = value; }
        }

        /// <summary>
        /// New request options for an operation: Content-Type chosen from the given types, Accept JSON, and the
        /// Authorization header in the generated order (basic when a username is set, then the API key, then the
        /// bearer token only when no Authorization header is set yet).
        /// </summary>
        protected RequestOptions NewRequestOptions(string[] contentTypes, string operation, int operationIndex)
        {
            var options = new RequestOptions { Operation = operation, OperationIndex = operationIndex };

            var contentType = ClientUtils.SelectHeaderContentType(contentTypes);
            if (contentType != null) options.HeaderParameters.Add("Content-Type", contentType);
            var accept = ClientUtils.SelectHeaderAccept(new[] { "application/json" });
            if (accept != null) options.HeaderParameters.Add("Accept", accept);

            // authentication (basicAuth) required
            if (!string.IsNullOrEmpty(this.Configuration.Username) || (!string.IsNullOrEmpty(this.Configuration.Password) && !options.HeaderParameters.ContainsKey("Authorization")))
                options.HeaderParameters.Add("Authorization", "Basic " + ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));

            // authentication (X-AUTH-TOKEN) required
            if (!string.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
                options.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));

            // oauth required
            if (!string.IsNullOrEmpty(this.Configuration.AccessToken) && !options.HeaderParameters.ContainsKey("Authorization"))
                options.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);

            return options;
        }

        /// <summary>
        /// Throws the exception the factory makes of the response, if any; else returns the response.
        /// </summary>
        protected ApiResponse<T> Checked<T>(string methodName, ApiResponse<T> response)
        {
            if (_apiLogger.IsDebugEnabled)
                _apiLogger.Debug($"[OpenAPI] {GetType().Name}.{methodName}: {(int)response.StatusCode} {response.RawContent}");
            var exception = this.ExceptionFactory?.Invoke(methodName, response);
            if (exception != null) throw exception;
            return response;
        }

        /// <summary>
        /// Throws a 400 ApiException when a required parameter is null.
        /// </summary>
        protected static void Require(object value, string parameter, string operation)
        {
            if (value == null)
                throw new ApiException(400, $"Missing required parameter '{parameter}' when calling {operation}");
        }
    }
}

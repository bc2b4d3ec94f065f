using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using AlraNex.Connect.Common.Authentication.Api;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Client
{
    /// <summary>
    /// Represents a set of configuration settings
    /// </summary>
    public class Configuration : IReadableConfiguration
    {
        /// <summary>
        /// ISO 8601 format with milliseconds and time zone.
        /// </summary>
        public const string ISO8601_DATETIME_FORMAT = "o";

        /// <summary>
        /// Default timeout of a request in milliseconds.
        /// </summary>
        public const int DEFAULT_TIMEOUT_MS = 100000;

        /// <summary>
        /// Default creation of exceptions for a given method name and response object
        /// </summary>
        public static readonly ExceptionFactory DefaultExceptionFactory = (methodName, response) =>
        {
            var status = (int)response.StatusCode;
            if (status >= 400)
            {
                return new ApiException(status,
                    string.Format("Error calling {0}: {1}", methodName, response.RawContent),
                    response.RawContent, response.Headers);
            }
            if (status == 0)
            {
                return new ApiException(status,
                    string.Format("Error calling {0}: {1}", methodName, response.ErrorText), response.ErrorText);
            }
            return null;
        };

        private string _basePath;
        private string _dateTimeFormat = ISO8601_DATETIME_FORMAT;
        private IDictionary<string, string> _apiKey;
        private IDictionary<string, string> _apiKeyPrefix;

        public Configuration()
        {
            Proxy = null;
            UserAgent = "OpenAPI-Generator/1.0.0/csharp";
            BasePath = "http://localhost/cb/api";
            DefaultHeaders = new ConcurrentDictionary<string, string>();
            ApiKey = new ConcurrentDictionary<string, string>();
            ApiKeyPrefix = new ConcurrentDictionary<string, string>();
            Timeout = DEFAULT_TIMEOUT_MS;
        }

        /// <summary>
        /// Gets or sets the base path for API access.
        /// </summary>
        public virtual string BasePath
        {
            get => _basePath;
            set => _basePath = value;
        }

        /// <summary>
        /// Gets or sets the default header.
        /// </summary>
        public virtual IDictionary<string, string> DefaultHeaders { get; set; }

        /// <summary>
        /// Gets or sets the HTTP timeout (milliseconds) of ApiClient. Default to 100000 milliseconds.
        /// </summary>
        public virtual int Timeout { get; set; }

        /// <summary>
        /// Gets or sets whether the server certificate is accepted without validation.
        /// </summary>
        public virtual bool DisableSslValidation { get; set; }

        /// <summary>
        /// Gets or sets the proxy
        /// </summary>
        public virtual WebProxy Proxy { get; set; }

        /// <summary>
        /// Gets or sets the HTTP user agent.
        /// </summary>
        public virtual string UserAgent { get; set; }

        /// <summary>
        /// Gets or sets the username (HTTP basic authentication).
        /// </summary>
        public virtual string Username { get; set; }

        /// <summary>
        /// Gets or sets the password (HTTP basic authentication).
        /// </summary>
        public virtual string Password { get; set; }

        /// <summary>
        /// Gets the API key with prefix.
        /// </summary>
        public string GetApiKeyWithPrefix(string apiKeyIdentifier)
        {
            ApiKey.TryGetValue(apiKeyIdentifier, out var apiKeyValue);
            if (ApiKeyPrefix.TryGetValue(apiKeyIdentifier, out var apiKeyPrefix))
                return apiKeyPrefix + " " + apiKeyValue;
            return apiKeyValue;
        }

        /// <summary>
        /// Gets or sets certificate collection to be sent with requests.
        /// </summary>
        public X509CertificateCollection ClientCertificates { get; set; }

        /// <summary>
        /// Gets or sets the access token for OAuth2 authentication.
        /// </summary>
        public virtual string AccessToken { get; set; }

        /// <summary>
        /// Gets or sets the temporary folder path to store the files downloaded from the server.
        /// </summary>
        public virtual string TempFolderPath { get; set; } = System.IO.Path.GetTempPath();

        /// <summary>
        /// Gets or sets the date time format used when serializing in the ApiClient
        /// </summary>
        public virtual string DateTimeFormat
        {
            get => _dateTimeFormat;
            set => _dateTimeFormat = string.IsNullOrEmpty(value) ? ISO8601_DATETIME_FORMAT : value;
        }

        /// <summary>
        /// Gets or sets the prefix (e.g. Token) for API key authentication.
        /// </summary>
        public virtual IDictionary<string, string> ApiKeyPrefix
        {
            get => _apiKeyPrefix;
            set => _apiKeyPrefix = value ?? throw new InvalidOperationException("ApiKeyPrefix collection may not be null.");
        }

        /// <summary>
        /// Gets or sets the API key based on the authentication name.
        /// </summary>
        public virtual IDictionary<string, string> ApiKey
        {
            get => _apiKey;
            set => _apiKey = value ?? throw new InvalidOperationException("ApiKey collection may not be null.");
        }

        /// <summary>
        /// No operation has its own server: the base path is used.
        /// </summary>
        public string GetOperationServerUrl(string operation, int index) => null;

        /// <summary>
        /// Merge configurations.
        /// </summary>
        /// <param name="first">First configuration.</param>
        /// <param name="second">Second configuration.</param>
        /// <return>Merged configuration.</return>
        public static IReadableConfiguration MergeConfigurations(IReadableConfiguration first, IReadableConfiguration second)
        {
            if (second == null) return first ?? GlobalConfiguration.Instance;

            Dictionary<string, string> apiKey = first.ApiKey.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
            Dictionary<string, string> apiKeyPrefix = first.ApiKeyPrefix.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
            Dictionary<string, string> defaultHeaders = first.DefaultHeaders.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

            foreach (var kvp in second.ApiKey) apiKey[kvp.Key] = kvp.Value;
            foreach (var kvp in second.ApiKeyPrefix) apiKeyPrefix[kvp.Key] = kvp.Value;
            foreach (var kvp in second.DefaultHeaders) defaultHeaders[kvp.Key] = kvp.Value;

            var config = new Configuration
            {
                ApiKey = apiKey,
                ApiKeyPrefix = apiKeyPrefix,
                DefaultHeaders = defaultHeaders,
                BasePath = second.BasePath ?? first.BasePath,
                Timeout = second.Timeout,
                DisableSslValidation = second.DisableSslValidation || first.DisableSslValidation,
                Proxy = second.Proxy ?? first.Proxy,
                UserAgent = second.UserAgent ?? first.UserAgent,
                Username = second.Username ?? first.Username,
                Password = second.Password ?? first.Password,
                AccessToken = second.AccessToken ?? first.AccessToken,
                TempFolderPath = second.TempFolderPath ?? first.TempFolderPath,
                DateTimeFormat = second.DateTimeFormat ?? first.DateTimeFormat,
                ClientCertificates = second.ClientCertificates ?? first.ClientCertificates,
            };
            return config;
        }

        /// <summary>
        /// Merge the global configuration with the connection values of an authentication provider. A timeout of
        /// <c>default</c> takes the provider's timeout.
        /// </summary>
        public static IReadableConfiguration MergeConfigurationsOpenApi(IReadableConfiguration global, IOpenApiConfiguration openApiConfiguration, TimeSpan timeout = default)
        {
            var effectiveTimeout = timeout != default ? timeout : openApiConfiguration.Timeout;
            var second = new Configuration
            {
                BasePath = openApiConfiguration.BasePath,
                Username = openApiConfiguration.Username,
                Password = openApiConfiguration.Password,
                AccessToken = openApiConfiguration.AccessToken,
                DisableSslValidation = openApiConfiguration.DisableSslValidation,
                Timeout = effectiveTimeout > TimeSpan.Zero ? (int)effectiveTimeout.TotalMilliseconds : DEFAULT_TIMEOUT_MS,
                UserAgent = null,
                TempFolderPath = null,
            };
            return MergeConfigurations(global, second);
        }
    }
}

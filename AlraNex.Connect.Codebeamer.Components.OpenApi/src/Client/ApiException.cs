using System;
using System.Collections.Generic;
using System.Net.Http;
using AlraNex.Connect.Common.Authentication.Contracts;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Client
{
    /// <summary>
    /// API Exception
    /// </summary>
    public class ApiException : Exception, IApiException
    {
        /// <summary>
        /// Gets or sets the error code (HTTP status code)
        /// </summary>
        public int ErrorCode { get; set; }

        /// <summary>
        /// Gets or sets the error content (body json object)
        /// </summary>
        public object ErrorContent { get; private set; }

        /// <summary>
        /// Gets or sets the HTTP headers
        /// </summary>
        public Multimap<string, string> Headers { get; private set; }

        IDictionary<string, IList<string>> IApiException.Headers => Headers;

        /// <summary>
        /// The transport error when no HTTP status was received.
        /// </summary>
        public HttpRequestError HttpRequestError { get; set; }

        public ApiException() { }

        public ApiException(int errorCode, string message) : base(message)
        {
            this.ErrorCode = errorCode;
        }

        public ApiException(int errorCode, string message, object errorContent = null, Multimap<string, string> headers = null) : base(message)
        {
            this.ErrorCode = errorCode;
            this.ErrorContent = errorContent;
            this.Headers = headers;
        }

        public ApiException(HttpRequestError httpRequestError, string message) : base(message)
        {
            this.HttpRequestError = httpRequestError;
        }
    }
}

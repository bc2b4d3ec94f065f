using System;
using System.Collections.Generic;
using System.Net;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Client
{
    /// <summary>
    /// API Response
    /// </summary>
    public interface IApiResponse
    {
        /// <summary>
        /// The data type of <seealso cref="Content"/>; for example the response is an OK status code but no data. 
        /// </summary>
        Type ResponseType { get; }

        /// <summary>
        /// The content of this response
        /// </summary>
        Object Content { get; }

        /// <summary>
        /// Gets or sets the status code (HTTP status code)
        /// </summary>
        /// <value>The status code.</value>
        HttpStatusCode StatusCode { get; }

        /// <summary>
        /// Gets or sets the HTTP headers
        /// </summary>
        /// <value>HTTP headers</value>
        Multimap<string, string> Headers { get; }

        /// <summary>
        /// Gets or sets a string error text when checking status
        /// </summary>
        string ErrorText { get; set; }

        /// <summary>
        /// Gets or sets a list of cookies
        /// </summary>
        List<Cookie> Cookies { get; set; }

        /// <summary>
        /// Gets or sets the raw content of this response
        /// </summary>
        string RawContent { get; }
    }
}

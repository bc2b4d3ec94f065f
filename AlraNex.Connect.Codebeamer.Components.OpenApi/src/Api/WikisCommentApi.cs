using System;
using System.Collections.Generic;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using Newtonsoft.Json;
using NLog;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <inheritdoc />
    public class WikisCommentApi : IWikisCommentApi, IWikisCommentApiSync, MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor, IWikisCommentApiAsync
    {
        private static readonly Logger _apiLogger = LogManager.GetLogger("ExtendedApiLogger");

        /// <summary>
        /// Initializes a new instance of the <see cref="WikisCommentApi"/> class
        /// using Configuration.Default
        /// </summary>
        public WikisCommentApi() : this((string)null)
        {}

        /// <summary>
        /// The default factory returns null for every response, so nothing is thrown until a
        /// constructor replaces it with the configured default factory.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// Initializes a new instance of the <see cref="WikisCommentApi"/> class
        /// </summary>
        /// <param name="basePath">The target service's base path in URL format.</param>
        /// <exception cref="ApiException"></exception>
        public WikisCommentApi(String basePath)
        {
            // Settings from the global configuration are merged with a configuration holding only
            // this base path. A null base path, which the parameterless constructor passes, leaves
            // the resulting base path to the merge.
            this.Configuration = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.MergeConfigurations(
                GlobalConfiguration.Instance,
                new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration { BasePath = basePath }
            );
            // The blocking and asynchronous calls each get their own client instance, both built
            // for the merged base path.
            Client = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(this.Configuration.BasePath);
            this.AsynchronousClient = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(this.Configuration.BasePath);
            this.ExceptionFactory = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WikisCommentApi"/> class
        /// using a Configuration object
        /// </summary>
        /// <param name="configuration">An instance of Configuration</param>
        public WikisCommentApi(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration configuration)
        {
            // The null check runs before the merge so that a missing configuration fails here with
            // the parameter name.
            if (configuration == null) throw new ArgumentNullException("configuration");

            // The caller's configuration is merged over the global one rather than used directly.
            this.Configuration = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.MergeConfigurations(
                GlobalConfiguration.Instance,
                configuration
            );
            Client = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(this.Configuration.BasePath);
            this.AsynchronousClient = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(this.Configuration.BasePath);
            ExceptionFactory = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WikisCommentApi"/> class
        /// using specified client interface
        /// </summary>
        /// <param name="client">Sync http client</param>
        /// <param name="asyncClient">Async http client</param>
        /// <param name="configuration">Configuration instance</param>
        public WikisCommentApi(MelteBex.Components.Codebeamer.OpenApi.Client.ISynchronousClient client, MelteBex.Components.Codebeamer.OpenApi.Client.IAsynchronousClient asyncClient, IReadableConfiguration configuration)
        {
            // Each injected dependency is checked separately, so the exception names the exact
            // argument that was missing.
            if (client == null) throw new ArgumentNullException("client");
            if (asyncClient == null) throw new ArgumentNullException("asyncClient");
            if (configuration == null) throw new ArgumentNullException("configuration");

            this.Client = client;
            this.AsynchronousClient = asyncClient;
            // Unlike the other constructors, the injected configuration is used as given, without
            // merging in the global configuration.
            this.Configuration = configuration;
            this.ExceptionFactory = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// The client for accessing this underlying API asynchronously.
        /// </summary>
        public MelteBex.Components.Codebeamer.OpenApi.Client.IAsynchronousClient AsynchronousClient { get; set; }

        /// <summary>
        ///  An instance of the MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient for sychronous request
        /// </summary>
        public MelteBex.Components.Codebeamer.OpenApi.Client.ISynchronousClient Client { get; set; }

        /// <summary>
        /// The base path
        /// </summary>
        /// <value>The base path</value>
        public String GetBasePath()
        {
            // This reads from the current Configuration, so replacing that property changes the
            // value returned here.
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
                // The getter refuses a multicast delegate because each call site invokes the
                // factory once and uses a single returned exception. With several handlers
                // chained, only the last handler's result would come back, so all but one would be
                // silently dropped.
                if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
                {
                    throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
                }
                return _exceptionFactory;
            }
            set { _exceptionFactory = value; }
        }

        /// <summary>
        /// Add new comment to Wiki
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="wikiId">Wiki id</param>
        /// <param name="comment">Comment body</param>
        /// <param name="attachments">Comment attachments (optional)</param>
        /// <param name="commentFormat">Comment text format (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>List&lt;AttachmentReference&gt;</returns>
        public List<AttachmentReference> CommentOnWiki(int wikiId, string comment, System.IO.Stream attachments = default(System.IO.Stream), string commentFormat = default(string), int operationIndex = 0)
        {
            // Data is returned without a null check. A response with no body therefore yields null
            // rather than an exception.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<AttachmentReference>> localVarResponse = CommentOnWikiWithHttpInfo(wikiId, comment, attachments, commentFormat);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Add new comment to Wiki
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="wikiId">Wiki id</param>
        /// <param name="comment">Comment body</param>
        /// <param name="attachments">Comment attachments (optional)</param>
        /// <param name="commentFormat">Comment text format (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse of List&lt;AttachmentReference&gt;</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<AttachmentReference>> CommentOnWikiWithHttpInfo(int wikiId, string comment, System.IO.Stream attachments = default(System.IO.Stream), string commentFormat = default(string), int operationIndex = 0)
        {
            // The log line is built before the null check on comment. A null comment concatenates
            // as empty text, so building it cannot throw.
            string logstr = "";
            logstr += "wikiId:" + wikiId.ToString() + ", ";
            logstr += "comment:" + comment + ", ";

            // verify the required parameter 'comment' is set
            if (comment == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'comment' when calling WikisCommentApi->CommentOnWiki");

            // The null-conditional keeps a missing attachment stream from throwing here. In that
            // case the log shows "attachments:" with nothing after it.
            logstr += "attachments:" + attachments?.ToString() + ", ";
            logstr += "commentFormat:" + commentFormat + ", ";
            // Every appended segment ends in ", ". This drops the trailing separator, so for
            // example "wikiId:7, comment:hi, attachments:, commentFormat:, " becomes "wikiId:7,
            // comment:hi, attachments:, commentFormat:". The length guard keeps Substring from
            // getting a negative length on a string shorter than two characters.
            if (logstr.Length >= 2)
            {
                logstr = logstr.Substring(0, logstr.Length - 2);
            }
            _apiLogger.Debug("[OpenAPI] WikisCommentApi.CommentOnWiki(" + logstr + ");");

            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            string[] _contentTypes = new string[] {
                "multipart/form-data"
            };
            string[] _accepts = new string[] {
                "application/json",
                "*/*"
            };

            // The returned content type is added only when it is non-null, so a request that needs
            // no body type carries no Content-Type header.
            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null)
                localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null)
                localVarRequestOptions.HeaderParameters.Add("Accept", localVarAccept);

            // wikiId fills the "{wikiId}" placeholder in the request path. For example, 42 yields
            // "/v3/wikipages/42/comments".
            localVarRequestOptions.PathParameters.Add("wikiId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(wikiId)); // path parameter
            // The attachment stream is added as a file part only when one is given. Without a
            // stream, the multipart body holds only the form fields.
            if (attachments != null)
                localVarRequestOptions.FileParameters.Add("attachments", attachments);
            localVarRequestOptions.FormParameters.Add("comment", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(comment)); // form parameter
            // commentFormat is omitted from the form when null, so the server sees no field rather
            // than an empty one.
            if (commentFormat != null)
                localVarRequestOptions.FormParameters.Add("commentFormat", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(commentFormat)); // form parameter

            // For logging purposes
            localVarRequestOptions.Operation = "WikisCommentApi.CommentOnWiki";
            localVarRequestOptions.OperationIndex = operationIndex;

            // authentication (basic) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || (!String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            // authentication (apikey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (bearer) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }
            // make the HTTP request
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<AttachmentReference>> localVarResponse = this.Client.Post<List<AttachmentReference>>("/v3/wikipages/{wikiId}/comments", localVarRequestOptions, this.Configuration);
            System.Net.HttpStatusCode localVarStatusCode = localVarResponse.StatusCode;
            // The response content is serialized to JSON only for the result log below. The typed
            // response returned to the caller is left as it is.
            String localVarRawContent = Newtonsoft.Json.JsonConvert.SerializeObject(localVarResponse.Content);

            if (ExceptionFactory != null)
            {
                // The factory is asked for an exception before the result is logged. That way the
                // call's outcome is recorded even when the exception is then thrown.
                Exception exception = ExceptionFactory("CommentOnWiki", localVarResponse);
                // A string-typed copy of the response is built only for logging, holding the
                // status, headers and serialized content.
                AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<String> apiResponse = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<String>(localVarStatusCode, localVarResponse.Headers, localVarRawContent, localVarResponse.RawContent);
                _apiLogger.Debug("[OpenAPI] ApiResult: " + Newtonsoft.Json.JsonConvert.SerializeObject(apiResponse, Newtonsoft.Json.Formatting.None));

                // A null result from the factory means the response is accepted, and it is then
                // returned to the caller.
                if (exception != null) throw exception;
            }

            return localVarResponse;
        }

        /// <summary>
        /// Add new comment to Wiki
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="wikiId">Wiki id</param>
        /// <param name="comment">Comment body</param>
        /// <param name="attachments">Comment attachments (optional)</param>
        /// <param name="commentFormat">Comment text format (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of List&lt;AttachmentReference&gt;</returns>
        public async System.Threading.Tasks.Task<List<AttachmentReference>> CommentOnWikiAsync(int wikiId, string comment, System.IO.Stream attachments = default(System.IO.Stream), string commentFormat = default(string), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // ConfigureAwait(false) lets the continuation run without returning to the caller's
            // synchronization context.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<AttachmentReference>> localVarResponse = await CommentOnWikiWithHttpInfoAsync(wikiId, comment, attachments, commentFormat, operationIndex, cancellationToken).ConfigureAwait(false);
            return localVarResponse.Data;

        }

        /// <summary>
        /// Add new comment to Wiki
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="wikiId">Wiki id</param>
        /// <param name="comment">Comment body</param>
        /// <param name="attachments">Comment attachments (optional)</param>
        /// <param name="commentFormat">Comment text format (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse (List&lt;AttachmentReference&gt;)</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<AttachmentReference>>> CommentOnWikiWithHttpInfoAsync(int wikiId, string comment, System.IO.Stream attachments = default(System.IO.Stream), string commentFormat = default(string), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {

            // verify the required parameter 'comment' is set
            if (comment == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'comment' when calling WikisCommentApi->CommentOnWiki");

            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            string[] _contentTypes = new string[] {
                "multipart/form-data"
            };
            string[] _accepts = new string[] {
                "application/json",
                "*/*"
            };

            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null)
                localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null)
                localVarRequestOptions.HeaderParameters.Add("Accept", localVarAccept);

            localVarRequestOptions.PathParameters.Add("wikiId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(wikiId)); // path parameter
            if (attachments != null)
                localVarRequestOptions.FileParameters.Add("attachments", attachments);
            localVarRequestOptions.FormParameters.Add("comment", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(comment)); // form parameter
            if (commentFormat != null)
                localVarRequestOptions.FormParameters.Add("commentFormat", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(commentFormat)); // form parameter

            // For logging purposes
            localVarRequestOptions.Operation = "WikisCommentApi.CommentOnWiki";
            localVarRequestOptions.OperationIndex = operationIndex;

            // authentication (basic) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || (!String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            // authentication (apikey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (bearer) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }
            // make the HTTP request
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<List<AttachmentReference>> localVarResponse = await this.AsynchronousClient.PostAsync<List<AttachmentReference>>("/v3/wikipages/{wikiId}/comments", localVarRequestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);

            // The asynchronous path applies the same exception check as the blocking one, but it
            // writes no call or result log lines.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("CommentOnWiki", localVarResponse);
                if (exception != null) throw exception;
            }

            return localVarResponse;
        }

        /// <summary>
        /// Get Wiki attachment by name
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="wikiId">Wiki id</param>
        /// <param name="fileName">Name of attachment file</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>Attachment</returns>
        public Attachment GetAttachmentByName(int wikiId, string fileName, int operationIndex = 0)
        {
            // Only Data is returned. Callers who need the status code or headers should use
            // GetAttachmentByNameWithHttpInfo.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Attachment> localVarResponse = GetAttachmentByNameWithHttpInfo(wikiId, fileName);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Get Wiki attachment by name
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="wikiId">Wiki id</param>
        /// <param name="fileName">Name of attachment file</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse of Attachment</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Attachment> GetAttachmentByNameWithHttpInfo(int wikiId, string fileName, int operationIndex = 0)
        {
            string logstr = "";
            logstr += "wikiId:" + wikiId.ToString() + ", ";
            logstr += "fileName:" + fileName + ", ";

            // verify the required parameter 'fileName' is set
            if (fileName == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'fileName' when calling WikisCommentApi->GetAttachmentByName");

            // Same trimming as in CommentOnWiki, written as a conditional. For example, "wikiId:3,
            // fileName:a.txt, " becomes "wikiId:3, fileName:a.txt".
            logstr = logstr.Length < 2 ? logstr : logstr.Substring(0, logstr.Length - 2);
            _apiLogger.Debug("[OpenAPI] WikisCommentApi.GetAttachmentByName(" + logstr + ");");

            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            // This request has no body, so the content-type list is empty.
            string[] _contentTypes = new string[] {
            };
            string[] _accepts = new string[] {
                "application/json",
                "*/*"
            };

            // The content-type helper is given the empty list here, and a Content-Type header is
            // added only if it returns a non-null value.
            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null)
                localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null)
                localVarRequestOptions.HeaderParameters.Add("Accept", localVarAccept);

            localVarRequestOptions.PathParameters.Add("wikiId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(wikiId)); // path parameter
            // The file name goes in the query string, not the path, so it is encoded as a query
            // value and characters such as "/" do not change the route.
            localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "fileName", fileName));

            // For logging purposes
            localVarRequestOptions.Operation = "WikisCommentApi.GetAttachmentByName";
            localVarRequestOptions.OperationIndex = operationIndex;

            // authentication (basic) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || (!String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            // authentication (apikey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (bearer) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }
            // make the HTTP request
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Attachment> localVarResponse = this.Client.Get<Attachment>("/v3/wikipages/{wikiId}/attachments", localVarRequestOptions, this.Configuration);
            System.Net.HttpStatusCode localVarStatusCode = localVarResponse.StatusCode;
            String localVarRawContent = Newtonsoft.Json.JsonConvert.SerializeObject(localVarResponse.Content);

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetAttachmentByName", localVarResponse);
                AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<String> apiResponse = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<String>(localVarStatusCode, localVarResponse.Headers, localVarRawContent, localVarResponse.RawContent);
                _apiLogger.Debug("[OpenAPI] ApiResult: " + Newtonsoft.Json.JsonConvert.SerializeObject(apiResponse, Newtonsoft.Json.Formatting.None));

                if (exception != null) throw exception;
            }

            return localVarResponse;
        }

        /// <summary>
        /// Get Wiki attachment by name
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="wikiId">Wiki id</param>
        /// <param name="fileName">Name of attachment file</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of Attachment</returns>
        public async System.Threading.Tasks.Task<Attachment> GetAttachmentByNameAsync(int wikiId, string fileName, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The operation index and cancellation token are passed through to the asynchronous
            // request unchanged.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Attachment> localVarResponse = await GetAttachmentByNameWithHttpInfoAsync(wikiId, fileName, operationIndex, cancellationToken).ConfigureAwait(false);
            return localVarResponse.Data;

        }

        /// <summary>
        /// Get Wiki attachment by name
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="wikiId">Wiki id</param>
        /// <param name="fileName">Name of attachment file</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse (Attachment)</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Attachment>> GetAttachmentByNameWithHttpInfoAsync(int wikiId, string fileName, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {

            // verify the required parameter 'fileName' is set
            if (fileName == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'fileName' when calling WikisCommentApi->GetAttachmentByName");

            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            string[] _contentTypes = new string[] {
            };
            string[] _accepts = new string[] {
                "application/json",
                "*/*"
            };

            var localVarContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            if (localVarContentType != null)
                localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarContentType);

            var localVarAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            if (localVarAccept != null)
                localVarRequestOptions.HeaderParameters.Add("Accept", localVarAccept);

            localVarRequestOptions.PathParameters.Add("wikiId", AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToString(wikiId)); // path parameter
            localVarRequestOptions.QueryParameters.Add(AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.ParameterToMultiMap("", "fileName", fileName));

            // For logging purposes
            localVarRequestOptions.Operation = "WikisCommentApi.GetAttachmentByName";
            localVarRequestOptions.OperationIndex = operationIndex;

            // authentication (basic) required
            if (!String.IsNullOrEmpty(this.Configuration.Username) || (!String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
            }
            // authentication (apikey) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            // authentication (bearer) required
            if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
            {
                localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
            }
            // make the HTTP request
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Attachment> localVarResponse = await this.AsynchronousClient.GetAsync<Attachment>("/v3/wikipages/{wikiId}/attachments", localVarRequestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);

            if (ExceptionFactory != null)
            {
                // The operation name given to the factory is the same as in the blocking call, so
                // the exceptions it produces are identical for both.
                Exception exception = ExceptionFactory("GetAttachmentByName", localVarResponse);
                if (exception != null) throw exception;
            }

            return localVarResponse;
        }

    }
}

using System;
using System.Net;
using System.Net.Mime;
using Newtonsoft.Json;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Common.Authentication.Api;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    public partial class TrackerItemApi : ITrackerItemApi
    {
        /// <summary>
        /// All request parameters and response summaries from the blocking calls go to this one
        /// named logger, so a logging rule for "ExtendedApiLogger" controls them all at Debug
        /// level.
        /// </summary>
        private static readonly NLog.Logger _apiLogger = NLog.LogManager.GetLogger("ExtendedApiLogger");

        /// <summary>
        /// The blocking and async paths each get their own client, and both are built from the
        /// merged configuration, so the base path and credentials match whichever form a caller
        /// uses.
        /// </summary>
        public TrackerItemApi(IOpenApiConfiguration configuration)
        {
            // Values from the passed configuration are merged with GlobalConfiguration.Instance,
            // and the result is what every call later reads for the base path and credentials.
            this.Configuration = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.MergeConfigurationsOpenApi(
                GlobalConfiguration.Instance,
                configuration);
            // The blocking calls send their requests through this client.
            this.Client = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(this.Configuration.BasePath);
            // The async calls send through this second client, built on the same base path.
            this.AsynchronousClient = new MelteBex.Components.Codebeamer.OpenApi.Client.ApiClient(this.Configuration.BasePath);
            // With the default factory in place, every call checks the response and throws when
            // the factory returns an exception. Set this to null and responses are returned
            // without that check.
            this.ExceptionFactory = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Configuration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Update tracker item custom field Update the value of a custom field in a tracker item.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">ID of item</param>
        /// <param name="updateTrackerItemField">Tracker item field</param>
        /// <param name="quietMode">Update tracker item silently without sending emails and incrementing the version (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of TrackerItem</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem> UpdateCustomFieldTrackerItemWithHttpInfo(int itemId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.UpdateTrackerItemField updateTrackerItemField, bool? quietMode = default(bool?), int operationIndex = 0)
        {
            // The log line is built before the null check, so a null field value is still written
            // into it. Each entry ends in ", ", and the last one is cut off before logging.
            string logParams = "";
            logParams += $"itemId:{itemId}, ";
            logParams += $"updateTrackerItemField:{updateTrackerItemField}, ";

            // verify the required parameter 'updateTrackerItemField' is set
            if (updateTrackerItemField == null)
                throw new ApiException(400, "Missing required parameter 'updateTrackerItemField' when calling TrackerItemApi->UpdateCustomFieldTrackerItem");

            // When quietMode is null it is logged as "quietMode:" with nothing after it, and it is
            // also left out of the query string below.
            logParams += $"quietMode:{quietMode}, ";

            // This drops the trailing ", " from the last entry. For example, "itemId:5,
            // quietMode:True, " becomes "itemId:5, quietMode:True". The length check guards the
            // Substring when the string is shorter than two characters.
            if (logParams.Length >= 2)
            {
                logParams = logParams.Substring(0, logParams.Length - 2);
            }

            // The parameter text relies on each model's ToString, so how much of the body shows up
            // here depends on that model.
            _apiLogger.Debug($"[OpenAPI] TrackerItemApi.UpdateCustomFieldTrackerItem({logParams});");

            // Headers, path and query values, body and operation name all collect in this one
            // options object, which the client turns into the request.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            String[] _contentTypes = new String[] {
                "application/json"
            };
            // to determine the Content-Type header
            String localVarHttpContentType = ClientUtils.SelectHeaderContentType(_contentTypes);
            // The header is added only when a content type was selected, so a null result sends no
            // Content-Type.
            if (localVarHttpContentType != null)
                localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarHttpContentType);

            String[] _accepts = new String[] {
                "application/json"
            };
            // to determine the Accept header
            String localVarHttpHeaderAccept = ClientUtils.SelectHeaderAccept(_accepts);
            // Accept is handled the same way: a null selection sends no Accept header.
            if (localVarHttpHeaderAccept != null)
                localVarRequestOptions.HeaderParameters.Add("Accept", localVarHttpHeaderAccept);

                // This value fills the {itemId} placeholder in the request path.
                localVarRequestOptions.PathParameters.Add("itemId", ClientUtils.ParameterToString(itemId)); // path parameter
                // quietMode is added to the query only when the caller gives a value, so the
                // server default applies otherwise.
                if (quietMode.HasValue)
                    localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "quietMode", quietMode));
                    // The body is sent as Content-Type application/json.
                    localVarRequestOptions.Data = updateTrackerItemField;

                // The client receives the operation name and index with the request.
                localVarRequestOptions.Operation = "TrackerItemApi.UpdateCustomFieldTrackerItem";
                localVarRequestOptions.OperationIndex = operationIndex;

                // authentication (basicAuth) required
                if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
                {
                    // The header is the Base64 of "username:password" joined by a colon. For
                    // example, "u" and "p" are encoded as "u:p".
                    localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
                }
                // authentication (bearer_token_auth) required
                if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
                {
                    // The API key sent here already carries whatever prefix the configuration
                    // holds for "Authorization".
                    localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
                }
                // bearer authentication required
                if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
                {
                    // The access token is used only when no earlier step has set an Authorization
                    // header, so basic credentials or an API key take precedence over it.
                    localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
                }

                // make the HTTP request
                var localVarResponse = this.Client.Put<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem>("/v3/items/{itemId}/fields", localVarRequestOptions, this.Configuration);

                // Status and content are captured here so they can be logged even when the factory
                // turns this response into an exception.
                var localVarStatusCode = localVarResponse.StatusCode;
                // The body content is serialized again as a JSON string so it fits into the
                // ApiResponse<string> written to the log.
                String responseContent = Newtonsoft.Json.JsonConvert.SerializeObject(localVarResponse.Content);

                // The result is logged before the exception is thrown, so failed calls also leave
                // their status, headers and body in the debug log.
                if (ExceptionFactory != null)
                {
                    // The factory decides from the operation name and the response whether this
                    // call failed. A null return means success.
                    var exception = ExceptionFactory("UpdateCustomFieldTrackerItem", localVarResponse);

                    var apiResponse = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<string>(
                        localVarStatusCode,
                        localVarResponse.Headers,
                        responseContent,
                        localVarResponse.RawContent);

                    // The whole response, headers included, is serialized onto a single log line.
                    _apiLogger.Debug($"[OpenAPI] ApiResult: {Newtonsoft.Json.JsonConvert.SerializeObject(apiResponse, Newtonsoft.Json.Formatting.None)}");

                    // An error from the server reaches the caller only as this exception, after
                    // logging.
                    if (exception != null) throw exception;
                }

                // The full response is returned, so callers can read the status and headers as
                // well as Data.
                return localVarResponse;
        }

        /// <summary>
        /// Update tracker item custom field Update the value of a custom field in a tracker item.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">ID of item</param>
        /// <param name="updateTrackerItemField">Tracker item field</param>
        /// <param name="quietMode">Update tracker item silently without sending emails and incrementing the version (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItem</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem> UpdateCustomFieldTrackerItemAsync(int itemId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.UpdateTrackerItemField updateTrackerItemField, bool? quietMode = default(bool?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // Exceptions from the inner call pass through unchanged, and only the deserialized
            // item is returned.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem> localVarResponse = await UpdateCustomFieldTrackerItemWithHttpInfoAsync(itemId, updateTrackerItemField, quietMode, operationIndex, cancellationToken).ConfigureAwait(false);
            // Data holds whatever the client deserialized from the response body.
            return localVarResponse.Data;

        }

        /// <summary>
        /// Update tracker item custom field Update the value of a custom field in a tracker item.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">ID of item</param>
        /// <param name="updateTrackerItemField">Tracker item field</param>
        /// <param name="quietMode">Update tracker item silently without sending emails and incrementing the version (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItem)</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem>> UpdateCustomFieldTrackerItemWithHttpInfoAsync(int itemId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.UpdateTrackerItemField updateTrackerItemField, bool? quietMode = default(bool?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // verify the required parameter 'updateTrackerItemField' is set
            if (updateTrackerItemField == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'updateTrackerItemField' when calling TrackerItemApi->UpdateCustomFieldTrackerItem");

            // Unlike the blocking form, this async form writes neither its parameters nor its
            // result to the debug log.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            String[] _contentTypes = new String[] {
                "application/json"
            };
            // to determine the Content-Type header
            String localVarHttpContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            // A null content type sends no Content-Type header.
            if (localVarHttpContentType != null)
                localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarHttpContentType);

            String[] _accepts = new String[] {
                "application/json"
            };
            // to determine the Accept header
            String localVarHttpHeaderAccept = ClientUtils.SelectHeaderAccept(_accepts);
            // A null Accept selection sends no Accept header.
            if (localVarHttpHeaderAccept != null)
                localVarRequestOptions.HeaderParameters.Add("Accept", localVarHttpHeaderAccept);

                // This value fills {itemId} in the request path.
                localVarRequestOptions.PathParameters.Add("itemId", ClientUtils.ParameterToString(itemId)); // path parameter
                // quietMode reaches the query string only when it has a value.
                if (quietMode.HasValue)
                    localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "quietMode", quietMode));
                    // The field update is sent as the JSON body.
                    localVarRequestOptions.Data = updateTrackerItemField;

                // The operation name and index travel with the request to the client.
                localVarRequestOptions.Operation = "TrackerItemApi.UpdateCustomFieldTrackerItem";
                localVarRequestOptions.OperationIndex = operationIndex;

                // authentication (basicAuth) required
                if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
                {
                    // The header carries "username:password" encoded in Base64.
                    localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
                }
                // authentication (bearer_token_auth) required
                if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
                {
                    // The API key is sent with its configured prefix already attached.
                    localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
                }
                // bearer authentication required
                if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
                {
                    // A bearer token is added only when no Authorization header has been set yet.
                    localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
                }

                // make the HTTP request
                var localVarResponse = await this.AsynchronousClient.PutAsync<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem>("/v3/items/{itemId}/fields", localVarRequestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);

                // When the factory is null, the response is returned without a status check.
                if (ExceptionFactory != null)
                {
                    // The factory's verdict on this response is all that decides whether the call
                    // throws.
                    Exception exception = ExceptionFactory("UpdateCustomFieldTrackerItem", localVarResponse);
                    // Cancellation ends the call inside PutAsync, before this point is reached.
                    if (exception != null) throw exception;
                }

                // The whole response is returned, with its status, headers and deserialized item.
                return localVarResponse;
        }

        /// <summary>
        /// Update tracker item table field Update the value of a table field in a tracker item.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">ID of item</param>
        /// <param name="tableFieldId">ID of table field</param>
        /// <param name="updateTrackerItemTableField">Tracker item field</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>TrackerItem</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem UpdateTableFieldTrackerItem(int itemId, int tableFieldId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.UpdateTrackerItemTableField updateTrackerItemTableField, int operationIndex = 0)
        {
            // Here the blocking call returns only the deserialized item, and errors surface as
            // exceptions from the inner call.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem> localVarResponse = UpdateTableFieldTrackerItemWithHttpInfo(itemId, tableFieldId, updateTrackerItemTableField);
            // Data is the item the server sent back after the table field update.
            return localVarResponse.Data;
        }

        /// <summary>
        /// Update tracker item table field Update the value of a table field in a tracker item.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">ID of item</param>
        /// <param name="tableFieldId">ID of table field</param>
        /// <param name="updateTrackerItemTableField">Tracker item field</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of TrackerItem</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem> UpdateTableFieldTrackerItemWithHttpInfo(int itemId, int tableFieldId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.UpdateTrackerItemTableField updateTrackerItemTableField, int operationIndex = 0)
        {
            // As above, the log line starts before the null check. Its final ", " is trimmed
            // before the line is written.
            string logParams = "";
            logParams += $"itemId:{itemId}, ";
            // The table field ID is logged right after the item ID, following the order of the
            // path.
            logParams += $"tableFieldId:{tableFieldId}, ";
            logParams += $"updateTrackerItemTableField:{updateTrackerItemTableField}, ";

            // verify the required parameter 'updateTrackerItemTableField' is set
            if (updateTrackerItemTableField == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'updateTrackerItemTableField' when calling TrackerItemApi->UpdateTableFieldTrackerItem");

            // This trims the last ", ". For example, "itemId:1, tableFieldId:2,
            // updateTrackerItemTableField:X, " ends in "X".
            if (logParams.Length >= 2)
            {
                logParams = logParams.Substring(0, logParams.Length - 2);
            }

            // The log entry names the operation and lists the trimmed parameters.
            _apiLogger.Debug($"[OpenAPI] TrackerItemApi.UpdateTableFieldTrackerItem({logParams});");

            // All parts of the request collect in this object.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            String[] _contentTypes = new String[] {
                "application/json"
            };
            // to determine the Content-Type header
            String localVarHttpContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            // No Content-Type is sent when the selection returns null.
            if (localVarHttpContentType != null)
                localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarHttpContentType);

            String[] _accepts = new String[] {
                "application/json"
            };
            // to determine the Accept header
            String localVarHttpHeaderAccept = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderAccept(_accepts);
            // No Accept header is sent when the selection returns null.
            if (localVarHttpHeaderAccept != null)
                localVarRequestOptions.HeaderParameters.Add("Accept", localVarHttpHeaderAccept);

                // Both IDs are needed, because the path has a placeholder for each.
                localVarRequestOptions.PathParameters.Add("itemId", ClientUtils.ParameterToString(itemId)); // path parameter
                // This value fills {tableFieldId} in
                // "/v3/items/{itemId}/fields/tables/{tableFieldId}".
                localVarRequestOptions.PathParameters.Add("tableFieldId", ClientUtils.ParameterToString(tableFieldId)); // path parameter
                    // The table update is sent as the JSON body.
                    localVarRequestOptions.Data = updateTrackerItemTableField;

                // The operation name and index are passed on to the client.
                localVarRequestOptions.Operation = "TrackerItemApi.UpdateTableFieldTrackerItem";
                localVarRequestOptions.OperationIndex = operationIndex;

                // authentication (basicAuth) required
                if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
                {
                    // Basic credentials are encoded as Base64 of "username:password".
                    localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
                }
                // authentication (bearer_token_auth) required
                if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
                {
                    // The API key is sent with its configured prefix.
                    localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
                }
                // bearer authentication required
                if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
                {
                    // The access token is used only when no Authorization header exists yet.
                    localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
                }

                // make the HTTP request
                var localVarResponse = this.Client.Put<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem>("/v3/items/{itemId}/fields/tables/{tableFieldId}", localVarRequestOptions, this.Configuration);

                // Status and content are kept so the log entry can be written before any exception
                // is thrown.
                var localVarStatusCode = localVarResponse.StatusCode;
                // The content is turned into a JSON string so it fits into the ApiResponse<string>
                // that gets logged.
                String responseContent = Newtonsoft.Json.JsonConvert.SerializeObject(localVarResponse.Content);

                // A null factory means no status check and no result log line.
                if (ExceptionFactory != null)
                {
                    // The factory's verdict is computed first but applied only after logging.
                    var exception = ExceptionFactory("UpdateTableFieldTrackerItem", localVarResponse);

                    // This string-typed copy of the response exists only so it can be logged.
                    var apiResponse = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<string>(
                        localVarStatusCode,
                        localVarResponse.Headers,
                        responseContent,
                        localVarResponse.RawContent);

                    // Status, headers and body are serialized onto a single line.
                    _apiLogger.Debug($"[OpenAPI] ApiResult: {Newtonsoft.Json.JsonConvert.SerializeObject(apiResponse, Newtonsoft.Json.Formatting.None)}");

                    // Failed calls throw only after their result is in the log.
                    if (exception != null) throw exception;
                }

                // The full response is returned to the caller.
                return localVarResponse;
        }

        /// <summary>
        /// Update tracker item table field Update the value of a table field in a tracker item.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">ID of item</param>
        /// <param name="tableFieldId">ID of table field</param>
        /// <param name="updateTrackerItemTableField">Tracker item field</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItem</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem> UpdateTableFieldTrackerItemAsync(int itemId, int tableFieldId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.UpdateTrackerItemTableField updateTrackerItemTableField, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // Exceptions from the inner call propagate as they are, and only Data is returned.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem> localVarResponse = await UpdateTableFieldTrackerItemWithHttpInfoAsync(itemId, tableFieldId, updateTrackerItemTableField, operationIndex, cancellationToken).ConfigureAwait(false);
            // Data is the deserialized item.
            return localVarResponse.Data;

        }

        /// <summary>
        /// Update tracker item table field Update the value of a table field in a tracker item.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">ID of item</param>
        /// <param name="tableFieldId">ID of table field</param>
        /// <param name="updateTrackerItemTableField">Tracker item field</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItem)</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem>> UpdateTableFieldTrackerItemWithHttpInfoAsync(int itemId, int tableFieldId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.UpdateTrackerItemTableField updateTrackerItemTableField, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // verify the required parameter 'updateTrackerItemTableField' is set
            if (updateTrackerItemTableField == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'updateTrackerItemTableField' when calling TrackerItemApi->UpdateTableFieldTrackerItem");

            // This async form writes no debug log entries.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            String[] _contentTypes = new String[] {
                "application/json"
            };
            // to determine the Content-Type header
            String localVarHttpContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            // A null content type sends no Content-Type header.
            if (localVarHttpContentType != null)
                localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarHttpContentType);

            String[] _accepts = new String[] {
                "application/json"
            };
            // to determine the Accept header
            String localVarHttpHeaderAccept = ClientUtils.SelectHeaderAccept(_accepts);
            // A null Accept selection sends no Accept header.
            if (localVarHttpHeaderAccept != null)
                localVarRequestOptions.HeaderParameters.Add("Accept", localVarHttpHeaderAccept);

                // Both path placeholders have to be filled before the request is sent.
                localVarRequestOptions.PathParameters.Add("itemId", ClientUtils.ParameterToString(itemId)); // path parameter
                // This value fills {tableFieldId} in the path.
                localVarRequestOptions.PathParameters.Add("tableFieldId", ClientUtils.ParameterToString(tableFieldId)); // path parameter
                    // The table field update goes out as the JSON body.
                    localVarRequestOptions.Data = updateTrackerItemTableField;

                // The operation name and index travel with the request.
                localVarRequestOptions.Operation = "TrackerItemApi.UpdateTableFieldTrackerItem";
                localVarRequestOptions.OperationIndex = operationIndex;

                // authentication (basicAuth) required
                if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
                {
                    // Basic credentials are encoded as Base64 of "username:password".
                    localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
                }
                // authentication (bearer_token_auth) required
                if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
                {
                    // The API key is sent with its configured prefix.
                    localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
                }
                // bearer authentication required
                if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
                {
                    // A bearer token is added only when no Authorization header is present.
                    localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
                }

                // make the HTTP request
                var localVarResponse = await this.AsynchronousClient.PutAsync<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem>("/v3/items/{itemId}/fields/tables/{tableFieldId}", localVarRequestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);

                // With no factory, the response is returned without a check.
                if (ExceptionFactory != null)
                {
                    // A null result from the factory means success.
                    Exception exception = ExceptionFactory("UpdateTableFieldTrackerItem", localVarResponse);
                    if (exception != null) throw exception;
                }

                // The full response is returned, status and headers included.
                return localVarResponse;
        }

        /// <summary>
        /// Update a tracker item Update fields in an existing tracker item or move the tracker item to a new position. To change the tracker of an item use the patch operation
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">ID of item</param>
        /// <param name="trackerItem">Tracker item</param>
        /// <param name="referenceItemId">The item ID to move this item to. This value is prioritized over &#x60;position&#x60;. (optional)</param>
        /// <param name="position">Required for *move* update only for tracker items that are order-aware. Valid values:   - first - Move item to the beginning of the tracker   - last - Move item to the end of the tracker  (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>TrackerItem</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem UpdateTrackerItem(int itemId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem trackerItem, int? referenceItemId = default(int?), string position = default(string), int operationIndex = 0)
        {
            // Errors come back as exceptions, and only the updated item is returned.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem> localVarResponse = UpdateTrackerItemWithHttpInfo(itemId, trackerItem, referenceItemId, position);
            // Data is the item as the server returns it after the update or move.
            return localVarResponse.Data;
        }

        /// <summary>
        /// Update a tracker item Update fields in an existing tracker item or move the tracker item to a new position. To change the tracker of an item use the patch operation
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">ID of item</param>
        /// <param name="trackerItem">Tracker item</param>
        /// <param name="referenceItemId">The item ID to move this item to. This value is prioritized over &#x60;position&#x60;. (optional)</param>
        /// <param name="position">Required for *move* update only for tracker items that are order-aware. Valid values:   - first - Move item to the beginning of the tracker   - last - Move item to the end of the tracker  (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of TrackerItem</returns>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem> UpdateTrackerItemWithHttpInfo(int itemId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem trackerItem, int? referenceItemId = default(int?), string position = default(string), int operationIndex = 0)
        {
            // The log line starts before the null check, so a null trackerItem would still be
            // formatted into it.
            string logParams = "";
            logParams += $"itemId:{itemId}, ";
            logParams += $"trackerItem:{trackerItem}, ";

            // verify the required parameter 'trackerItem' is set
            if (trackerItem == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'trackerItem' when calling TrackerItemApi->UpdateTrackerItem");

            // The move parameters are logged even when they are null, and a null shows as empty
            // text after the colon.
            logParams += $"referenceItemId:{referenceItemId}, ";
            // An empty position string is logged and also sent, because only null is left out of
            // the query below.
            logParams += $"position:{position}, ";

            // This trims the final ", ". For example, "itemId:3, trackerItem:T, referenceItemId:,
            // position:first, " ends in "first".
            if (logParams.Length >= 2)
            {
                logParams = logParams.Substring(0, logParams.Length - 2);
            }

            // One debug line is written per call.
            _apiLogger.Debug($"[OpenAPI] TrackerItemApi.UpdateTrackerItem({logParams});");

            // All parts of the request collect in this object.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            String[] _contentTypes = new String[] {
                "application/json"
            };
            // to determine the Content-Type header
            String localVarHttpContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            // No Content-Type is sent when the selection returns null.
            if (localVarHttpContentType != null)
                localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarHttpContentType);

            String[] _accepts = new String[] {
                "application/json"
            };
            // to determine the Accept header
            String localVarHttpHeaderAccept = ClientUtils.SelectHeaderAccept(_accepts);
            // No Accept header is sent when the selection returns null.
            if (localVarHttpHeaderAccept != null)
                localVarRequestOptions.HeaderParameters.Add("Accept", localVarHttpHeaderAccept);

                // This value fills {itemId} in "/v3/items/{itemId}".
                localVarRequestOptions.PathParameters.Add("itemId", ClientUtils.ParameterToString(itemId)); // path parameter
                // Both move parameters are sent when both are given. Which one wins is left to the
                // server.
                if (referenceItemId.HasValue)
                    localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "referenceItemId", referenceItemId));
                // Only a null position is left out. Any other string, including an empty one, is
                // sent as it is.
                if (position != null)
                    localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "position", position));
                    // The full tracker item is sent as the JSON body.
                    localVarRequestOptions.Data = trackerItem;

                // The operation name and index go along with the request.
                localVarRequestOptions.Operation = "TrackerItemApi.UpdateTrackerItem";
                localVarRequestOptions.OperationIndex = operationIndex;

                // authentication (basicAuth) required
                if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
                {
                    // Basic credentials are encoded as Base64 of "username:password".
                    localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
                }
                // authentication (bearer_token_auth) required
                if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
                {
                    // The API key is sent with its configured prefix.
                    localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
                }
                // bearer authentication required
                if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
                {
                    // The access token is used only when no Authorization header has been set yet.
                    localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
                }

                // make the HTTP request
                var localVarResponse = this.Client.Put<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem>("/v3/items/{itemId}", localVarRequestOptions, this.Configuration);

                // Status and content are kept so the result can be logged before the call throws.
                var localVarStatusCode = localVarResponse.StatusCode;
                // The content is serialized to a JSON string for the logged ApiResponse<string>.
                String responseContent = Newtonsoft.Json.JsonConvert.SerializeObject(localVarResponse.Content);

                // A null factory means neither the status check nor the result log line happens.
                if (ExceptionFactory != null)
                {
                    // The factory decides from the response whether this update failed.
                    var exception = ExceptionFactory("UpdateTrackerItem", localVarResponse);

                    // This string-typed copy of the response exists only for logging.
                    var apiResponse = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<string>(
                        localVarStatusCode,
                        localVarResponse.Headers,
                        responseContent,
                        localVarResponse.RawContent);

                    // The whole response is written as a single log line.
                    _apiLogger.Debug($"[OpenAPI] ApiResult: {Newtonsoft.Json.JsonConvert.SerializeObject(apiResponse, Newtonsoft.Json.Formatting.None)}");

                    // The exception is thrown only after the result has been logged.
                    if (exception != null) throw exception;
                }

                // The full response is returned to the caller.
                return localVarResponse;
        }

        /// <summary>
        /// Update a tracker item Update fields in an existing tracker item or move the tracker item to a new position. To change the tracker of an item use the patch operation
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">ID of item</param>
        /// <param name="trackerItem">Tracker item</param>
        /// <param name="referenceItemId">The item ID to move this item to. This value is prioritized over &#x60;position&#x60;. (optional)</param>
        /// <param name="position">Required for *move* update only for tracker items that are order-aware. Valid values:   - first - Move item to the beginning of the tracker   - last - Move item to the end of the tracker  (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of TrackerItem</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem> UpdateTrackerItemAsync(int itemId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem trackerItem, int? referenceItemId = default(int?), string position = default(string), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // Exceptions propagate unchanged, and only Data is returned.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem> localVarResponse = await UpdateTrackerItemWithHttpInfoAsync(itemId, trackerItem, referenceItemId, position, operationIndex, cancellationToken).ConfigureAwait(false);
            // Data is the updated item.
            return localVarResponse.Data;

        }

        /// <summary>
        /// Update a tracker item Update fields in an existing tracker item or move the tracker item to a new position. To change the tracker of an item use the patch operation
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId">ID of item</param>
        /// <param name="trackerItem">Tracker item</param>
        /// <param name="referenceItemId">The item ID to move this item to. This value is prioritized over &#x60;position&#x60;. (optional)</param>
        /// <param name="position">Required for *move* update only for tracker items that are order-aware. Valid values:   - first - Move item to the beginning of the tracker   - last - Move item to the end of the tracker  (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (TrackerItem)</returns>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem>> UpdateTrackerItemWithHttpInfoAsync(int itemId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem trackerItem, int? referenceItemId = default(int?), string position = default(string), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // verify the required parameter 'trackerItem' is set
            if (trackerItem == null)
                throw new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException(400, "Missing required parameter 'trackerItem' when calling TrackerItemApi->UpdateTrackerItem");

            // This async form writes no debug log entries.
            AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions localVarRequestOptions = new AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RequestOptions();

            String[] _contentTypes = new String[] {
                "application/json"
            };
            // to determine the Content-Type header
            String localVarHttpContentType = AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ClientUtils.SelectHeaderContentType(_contentTypes);
            // A null content type sends no Content-Type header.
            if (localVarHttpContentType != null)
                localVarRequestOptions.HeaderParameters.Add("Content-Type", localVarHttpContentType);

            String[] _accepts = new String[] {
                "application/json"
            };
            // to determine the Accept header
            String localVarHttpHeaderAccept = ClientUtils.SelectHeaderAccept(_accepts);
            // A null Accept selection sends no Accept header.
            if (localVarHttpHeaderAccept != null)
                localVarRequestOptions.HeaderParameters.Add("Accept", localVarHttpHeaderAccept);

                // This value fills the {itemId} placeholder in the path.
                localVarRequestOptions.PathParameters.Add("itemId", ClientUtils.ParameterToString(itemId)); // path parameter
                // referenceItemId is added to the query only when it has a value.
                if (referenceItemId.HasValue)
                    localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "referenceItemId", referenceItemId));
                // position is left out only when it is null.
                if (position != null)
                    localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "position", position));
                    // The whole item is sent as the JSON body.
                    localVarRequestOptions.Data = trackerItem;

                // The operation name and index travel with the request.
                localVarRequestOptions.Operation = "TrackerItemApi.UpdateTrackerItem";
                localVarRequestOptions.OperationIndex = operationIndex;

                // authentication (basicAuth) required
                if (!String.IsNullOrEmpty(this.Configuration.Username) || !String.IsNullOrEmpty(this.Configuration.Password) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
                {
                    // Basic credentials are encoded as Base64 of "username:password".
                    localVarRequestOptions.HeaderParameters.Add("Authorization", "Basic " + ClientUtils.Base64Encode(this.Configuration.Username + ":" + this.Configuration.Password));
                }
                // authentication (bearer_token_auth) required
                if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
                {
                    // The API key is sent with its configured prefix.
                    localVarRequestOptions.HeaderParameters.Add("Authorization", this.Configuration.GetApiKeyWithPrefix("Authorization"));
                }
                // bearer authentication required
                if (!String.IsNullOrEmpty(this.Configuration.AccessToken) && !localVarRequestOptions.HeaderParameters.ContainsKey("Authorization"))
                {
                    // A bearer token is added only when no Authorization header is present.
                    localVarRequestOptions.HeaderParameters.Add("Authorization", "Bearer " + this.Configuration.AccessToken);
                }

                // make the HTTP request
                var localVarResponse = await this.AsynchronousClient.PutAsync<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerItem>("/v3/items/{itemId}", localVarRequestOptions, this.Configuration, cancellationToken).ConfigureAwait(false);

                // With no factory, the response is returned unchecked.
                if (ExceptionFactory != null)
                {
                    // A null result from the factory means the call succeeded.
                    Exception exception = ExceptionFactory("UpdateTrackerItem", localVarResponse);
                    if (exception != null) throw exception;
                }

                // The full response is returned, with status, headers and the item.
                return localVarResponse;
        }

    }
}

/*
 * Wraps the tracker item attachment endpoints under /v3/items as typed C# calls that fetch, list,
 * download, upload, update and delete attachments. Each operation comes as four public methods: a
 * plain sync call, a sync call returning the full ApiResponse, and async versions of both. The
 * plain forms only unwrap Data from the WithHttpInfo forms. Both WithHttpInfo forms get their
 * RequestOptions from one private builder per operation, send them through the base class's Client
 * or AsynchronousClient with the shared Configuration, and return the response after passing it
 * through Checked under the operation's name. The builders fill path, query, form, file or body
 * data and leave out every optional argument that is null.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Common.Authentication.Api;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial interface ITrackerItemsAttachmentApi : ITrackerItemsAttachmentApiSync, ITrackerItemsAttachmentApiAsync
    {

    }

    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial class TrackerItemsAttachmentApi : ApiAccessorBase, ITrackerItemsAttachmentApi
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TrackerItemsAttachmentApi"/> class from the connection values of an authentication provider.
        /// </summary>
        public TrackerItemsAttachmentApi(IOpenApiConfiguration configuration) : base(configuration)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackerItemsAttachmentApi"/> class using a Configuration object and client instance.
        /// </summary>
        public TrackerItemsAttachmentApi(MelteBex.Components.Codebeamer.OpenApi.Client.ISynchronousClient client, MelteBex.Components.Codebeamer.OpenApi.Client.IAsynchronousClient asyncClient, IReadableConfiguration configuration)
            : base(client, asyncClient, configuration)
        {
        }

        /// <summary>
        /// DeleteTrackerItemAttachment
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public Attachment DeleteTrackerItemAttachment(int itemId, int attachmentId, bool? deleteAttachmentGroup = default(bool?), int operationIndex = 0)
        {
            // Only the deserialized Attachment is returned; status code and headers stay inside
            // the ApiResponse that the WithHttpInfo form builds, so callers who need them must
            // call that form directly.
            return DeleteTrackerItemAttachmentWithHttpInfo(itemId, attachmentId, deleteAttachmentGroup, operationIndex).Data;
        }

        /// <summary>
        /// DeleteTrackerItemAttachment
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<Attachment> DeleteTrackerItemAttachmentWithHttpInfo(int itemId, int attachmentId, bool? deleteAttachmentGroup = default(bool?), int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Delete<Attachment>("/v3/items/{itemId}/attachments/{attachmentId}", DeleteTrackerItemAttachmentRequestOptions(itemId, attachmentId, deleteAttachmentGroup, operationIndex), this.Configuration);
            // The operation name given to Checked matches the public method name, and the response
            // object is handed over as received. Whatever Checked returns is what both this method
            // and the plain wrapper above see.
            return Checked("DeleteTrackerItemAttachment", localVarResponse);
        }

        /// <summary>
        /// DeleteTrackerItemAttachment
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Attachment> DeleteTrackerItemAttachmentAsync(int itemId, int attachmentId, bool? deleteAttachmentGroup = default(bool?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The extra parentheses make the await finish before .Data is read, because Data
            // belongs to the ApiResponse and not to the Task. ConfigureAwait(false) lets the
            // continuation run without returning to the caller's synchronization context, which
            // avoids deadlocks when a caller blocks on the task.
            return (await DeleteTrackerItemAttachmentWithHttpInfoAsync(itemId, attachmentId, deleteAttachmentGroup, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// DeleteTrackerItemAttachment
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Attachment>> DeleteTrackerItemAttachmentWithHttpInfoAsync(int itemId, int attachmentId, bool? deleteAttachmentGroup = default(bool?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.DeleteAsync<Attachment>("/v3/items/{itemId}/attachments/{attachmentId}", DeleteTrackerItemAttachmentRequestOptions(itemId, attachmentId, deleteAttachmentGroup, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // This mirrors the sync path exactly: the same options builder, the same URL template
            // and the same Checked label. The only difference is that the cancellation token is
            // passed to the asynchronous client, so a change to parameters belongs in the shared
            // builder and not here.
            return Checked("DeleteTrackerItemAttachment", localVarResponse);
        }

        /// <summary>
        /// Request options of DeleteTrackerItemAttachment: /v3/items/{itemId}/attachments/{attachmentId}
        /// </summary>
        private RequestOptions DeleteTrackerItemAttachmentRequestOptions(int itemId, int attachmentId, bool? deleteAttachmentGroup, int operationIndex)
        {
            // An empty content type list is passed because this DELETE sets no request body, form
            // or file data. The second argument labels the operation as class.method, and
            // operationIndex is forwarded unchanged from the public caller, where it defaults to
            // 0.
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerItemsAttachmentApi.DeleteTrackerItemAttachment", operationIndex);
            // The key must match the {itemId} placeholder in the URL template character for
            // character. For itemId 42 and attachmentId 7 the template resolves to
            // /v3/items/42/attachments/7.
            localVarRequestOptions.PathParameters.Add("itemId", ClientUtils.ParameterToString(itemId)); // path parameter
            localVarRequestOptions.PathParameters.Add("attachmentId", ClientUtils.ParameterToString(attachmentId)); // path parameter
            // When deleteAttachmentGroup is null, no query parameter is added at all, so the
            // request carries no flag rather than an explicit false. Only a true or false value
            // reaches the query string.
            if (deleteAttachmentGroup != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "deleteAttachmentGroup", deleteAttachmentGroup));
            // The options are built fresh on each call and returned to exactly one request, so no
            // state is shared between concurrent calls through this builder.
            return localVarRequestOptions;
        }

        /// <summary>
        /// DeleteTrackerItemAttachments
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public void DeleteTrackerItemAttachments(int itemId, bool? deleteAttachmentGroup = default(bool?), int operationIndex = 0)
        {
            // The response of the WithHttpInfo call is discarded, so this void form reports
            // nothing back on success. Any exception raised along the way still propagates to the
            // caller.
            DeleteTrackerItemAttachmentsWithHttpInfo(itemId, deleteAttachmentGroup, operationIndex);
        }

        /// <summary>
        /// DeleteTrackerItemAttachments
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<object> DeleteTrackerItemAttachmentsWithHttpInfo(int itemId, bool? deleteAttachmentGroup = default(bool?), int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Delete<object>("/v3/items/{itemId}/attachments", DeleteTrackerItemAttachmentsRequestOptions(itemId, deleteAttachmentGroup, operationIndex), this.Configuration);
            // The response type is object because this bulk delete yields no typed model. The URL
            // has no attachmentId segment, so the request targets every attachment of the item
            // rather than one.
            return Checked("DeleteTrackerItemAttachments", localVarResponse);
        }

        /// <summary>
        /// DeleteTrackerItemAttachments
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task DeleteTrackerItemAttachmentsAsync(int itemId, bool? deleteAttachmentGroup = default(bool?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // Awaiting without reading Data matches the void sync form: the task completes when
            // the request and Checked have finished, and the response itself is dropped.
            await DeleteTrackerItemAttachmentsWithHttpInfoAsync(itemId, deleteAttachmentGroup, operationIndex, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// DeleteTrackerItemAttachments
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<object>> DeleteTrackerItemAttachmentsWithHttpInfoAsync(int itemId, bool? deleteAttachmentGroup = default(bool?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.DeleteAsync<object>("/v3/items/{itemId}/attachments", DeleteTrackerItemAttachmentsRequestOptions(itemId, deleteAttachmentGroup, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // This uses the same builder and label as the sync bulk delete, so both paths send an
            // identical request apart from the cancellation token.
            return Checked("DeleteTrackerItemAttachments", localVarResponse);
        }

        /// <summary>
        /// Request options of DeleteTrackerItemAttachments: /v3/items/{itemId}/attachments
        /// </summary>
        private RequestOptions DeleteTrackerItemAttachmentsRequestOptions(int itemId, bool? deleteAttachmentGroup, int operationIndex)
        {
            // There is no body, so again no content type is declared; the operation label differs
            // from the single delete so that the two can be told apart.
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerItemsAttachmentApi.DeleteTrackerItemAttachments", operationIndex);
            // Only itemId is set. For itemId 42 the path is /v3/items/42/attachments.
            localVarRequestOptions.PathParameters.Add("itemId", ClientUtils.ParameterToString(itemId)); // path parameter
            // This follows the same null rule as the single delete. A null flag leaves the query
            // string empty, and a set flag is added under the name deleteAttachmentGroup.
            if (deleteAttachmentGroup != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "deleteAttachmentGroup", deleteAttachmentGroup));
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetTrackerItemAttachment
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public Attachment GetTrackerItemAttachment(int itemId, int attachmentId, int operationIndex = 0)
        {
            // This returns only the metadata model for one attachment; the file bytes come from
            // the separate content operation further down.
            return GetTrackerItemAttachmentWithHttpInfo(itemId, attachmentId, operationIndex).Data;
        }

        /// <summary>
        /// GetTrackerItemAttachment
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<Attachment> GetTrackerItemAttachmentWithHttpInfo(int itemId, int attachmentId, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<Attachment>("/v3/items/{itemId}/attachments/{attachmentId}", GetTrackerItemAttachmentRequestOptions(itemId, attachmentId, operationIndex), this.Configuration);
            // This is a GET to the same URL template that the single delete and the update use.
            // The HTTP verb chosen here, not the path, decides which operation runs on the server.
            return Checked("GetTrackerItemAttachment", localVarResponse);
        }

        /// <summary>
        /// GetTrackerItemAttachment
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Attachment> GetTrackerItemAttachmentAsync(int itemId, int attachmentId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // This unwraps Data after awaiting, the same way the other async wrappers do, so a
            // caller gets the Attachment model or the exception raised by the WithHttpInfo call.
            return (await GetTrackerItemAttachmentWithHttpInfoAsync(itemId, attachmentId, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetTrackerItemAttachment
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Attachment>> GetTrackerItemAttachmentWithHttpInfoAsync(int itemId, int attachmentId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<Attachment>("/v3/items/{itemId}/attachments/{attachmentId}", GetTrackerItemAttachmentRequestOptions(itemId, attachmentId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // The cancellation token is forwarded to GetAsync; cancelling it ends this call
            // through the asynchronous client and not through Checked.
            return Checked("GetTrackerItemAttachment", localVarResponse);
        }

        /// <summary>
        /// Request options of GetTrackerItemAttachment: /v3/items/{itemId}/attachments/{attachmentId}
        /// </summary>
        private RequestOptions GetTrackerItemAttachmentRequestOptions(int itemId, int attachmentId, int operationIndex)
        {
            // No content types are given because a GET here sends no body.
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerItemsAttachmentApi.GetTrackerItemAttachment", operationIndex);
            // Both path keys are required to fill the two placeholders. For itemId 5 and
            // attachmentId 9 the path is /v3/items/5/attachments/9.
            localVarRequestOptions.PathParameters.Add("itemId", ClientUtils.ParameterToString(itemId)); // path parameter
            localVarRequestOptions.PathParameters.Add("attachmentId", ClientUtils.ParameterToString(attachmentId)); // path parameter
            // There are no optional arguments here, so the options hold only the two path
            // parameters set above.
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetTrackerItemAttachmentContent
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public System.IO.Stream GetTrackerItemAttachmentContent(int itemId, int attachmentId, int operationIndex = 0)
        {
            // The result is the stream from the response's Data; this method neither reads nor
            // disposes it, so the stream passes to the caller as received.
            return GetTrackerItemAttachmentContentWithHttpInfo(itemId, attachmentId, operationIndex).Data;
        }

        /// <summary>
        /// GetTrackerItemAttachmentContent
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<System.IO.Stream> GetTrackerItemAttachmentContentWithHttpInfo(int itemId, int attachmentId, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<System.IO.Stream>("/v3/items/{itemId}/attachments/{attachmentId}/content", GetTrackerItemAttachmentContentRequestOptions(itemId, attachmentId, operationIndex), this.Configuration);
            // The type argument System.IO.Stream asks the client for the raw response body instead
            // of a deserialized model; the path ends in /content to select the file bytes rather
            // than the metadata.
            return Checked("GetTrackerItemAttachmentContent", localVarResponse);
        }

        /// <summary>
        /// GetTrackerItemAttachmentContent
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<System.IO.Stream> GetTrackerItemAttachmentContentAsync(int itemId, int attachmentId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // This awaits the full response and then hands its stream to the caller, with the same
            // unwrapping pattern as the model-returning wrappers.
            return (await GetTrackerItemAttachmentContentWithHttpInfoAsync(itemId, attachmentId, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetTrackerItemAttachmentContent
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<System.IO.Stream>> GetTrackerItemAttachmentContentWithHttpInfoAsync(int itemId, int attachmentId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<System.IO.Stream>("/v3/items/{itemId}/attachments/{attachmentId}/content", GetTrackerItemAttachmentContentRequestOptions(itemId, attachmentId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // Apart from the cancellation token this matches the sync content download, since both
            // go through the same options builder and Checked label.
            return Checked("GetTrackerItemAttachmentContent", localVarResponse);
        }

        /// <summary>
        /// Request options of GetTrackerItemAttachmentContent: /v3/items/{itemId}/attachments/{attachmentId}/content
        /// </summary>
        private RequestOptions GetTrackerItemAttachmentContentRequestOptions(int itemId, int attachmentId, int operationIndex)
        {
            // No request body is sent, so no content type is passed; only the operation label
            // differs from the metadata GET.
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerItemsAttachmentApi.GetTrackerItemAttachmentContent", operationIndex);
            // The path parameters are the same as for GetTrackerItemAttachment. For itemId 5 and
            // attachmentId 9 the result is /v3/items/5/attachments/9/content.
            localVarRequestOptions.PathParameters.Add("itemId", ClientUtils.ParameterToString(itemId)); // path parameter
            localVarRequestOptions.PathParameters.Add("attachmentId", ClientUtils.ParameterToString(attachmentId)); // path parameter
            // The options are returned without query parameters, so this download cannot be
            // filtered.
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetTrackerItemAttachmentContents
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public System.IO.Stream GetTrackerItemAttachmentContents(int itemId, int operationIndex = 0)
        {
            // This returns one stream for all attachments of the item, without any attachmentId.
            return GetTrackerItemAttachmentContentsWithHttpInfo(itemId, operationIndex).Data;
        }

        /// <summary>
        /// GetTrackerItemAttachmentContents
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<System.IO.Stream> GetTrackerItemAttachmentContentsWithHttpInfo(int itemId, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<System.IO.Stream>("/v3/items/{itemId}/attachments/content", GetTrackerItemAttachmentContentsRequestOptions(itemId, operationIndex), this.Configuration);
            // The path /v3/items/{itemId}/attachments/content has no attachment segment, so it
            // differs from the single download only by dropping {attachmentId}.
            return Checked("GetTrackerItemAttachmentContents", localVarResponse);
        }

        /// <summary>
        /// GetTrackerItemAttachmentContents
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<System.IO.Stream> GetTrackerItemAttachmentContentsAsync(int itemId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // This unwraps the stream after the await, the same as the single content download.
            return (await GetTrackerItemAttachmentContentsWithHttpInfoAsync(itemId, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetTrackerItemAttachmentContents
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<System.IO.Stream>> GetTrackerItemAttachmentContentsWithHttpInfoAsync(int itemId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<System.IO.Stream>("/v3/items/{itemId}/attachments/content", GetTrackerItemAttachmentContentsRequestOptions(itemId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // This is the async counterpart using the same builder and label as the sync call
            // above.
            return Checked("GetTrackerItemAttachmentContents", localVarResponse);
        }

        /// <summary>
        /// Request options of GetTrackerItemAttachmentContents: /v3/items/{itemId}/attachments/content
        /// </summary>
        private RequestOptions GetTrackerItemAttachmentContentsRequestOptions(int itemId, int operationIndex)
        {
            // No body and no content types are sent; the label names the plural contents
            // operation.
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerItemsAttachmentApi.GetTrackerItemAttachmentContents", operationIndex);
            // Only itemId fills the template. For itemId 42 the path is
            // /v3/items/42/attachments/content.
            localVarRequestOptions.PathParameters.Add("itemId", ClientUtils.ParameterToString(itemId)); // path parameter
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetTrackerItemAttachments
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AttachmentSearchResult GetTrackerItemAttachments(int itemId, string fileName = default(string), int operationIndex = 0)
        {
            // This returns the AttachmentSearchResult model from a GET on the collection URL, the
            // same URL the bulk delete and the upload use with other verbs.
            return GetTrackerItemAttachmentsWithHttpInfo(itemId, fileName, operationIndex).Data;
        }

        /// <summary>
        /// GetTrackerItemAttachments
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<AttachmentSearchResult> GetTrackerItemAttachmentsWithHttpInfo(int itemId, string fileName = default(string), int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<AttachmentSearchResult>("/v3/items/{itemId}/attachments", GetTrackerItemAttachmentsRequestOptions(itemId, fileName, operationIndex), this.Configuration);
            // A GET on /v3/items/{itemId}/attachments lists attachments, while DELETE and POST on
            // the same template remove or add them. The verb is the only thing that separates the
            // three.
            return Checked("GetTrackerItemAttachments", localVarResponse);
        }

        /// <summary>
        /// GetTrackerItemAttachments
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AttachmentSearchResult> GetTrackerItemAttachmentsAsync(int itemId, string fileName = default(string), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The async list wrapper unwraps Data after the await, so a caller gets the search
            // result model alone.
            return (await GetTrackerItemAttachmentsWithHttpInfoAsync(itemId, fileName, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetTrackerItemAttachments
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AttachmentSearchResult>> GetTrackerItemAttachmentsWithHttpInfoAsync(int itemId, string fileName = default(string), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<AttachmentSearchResult>("/v3/items/{itemId}/attachments", GetTrackerItemAttachmentsRequestOptions(itemId, fileName, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // This shares GetTrackerItemAttachmentsRequestOptions with the sync list, so a
            // fileName filter behaves the same on both paths.
            return Checked("GetTrackerItemAttachments", localVarResponse);
        }

        /// <summary>
        /// Request options of GetTrackerItemAttachments: /v3/items/{itemId}/attachments
        /// </summary>
        private RequestOptions GetTrackerItemAttachmentsRequestOptions(int itemId, string fileName, int operationIndex)
        {
            // No body is sent, so no content types are declared.
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "TrackerItemsAttachmentApi.GetTrackerItemAttachments", operationIndex);
            localVarRequestOptions.PathParameters.Add("itemId", ClientUtils.ParameterToString(itemId)); // path parameter
            // The null check means only a null fileName is left out; an empty string is not null
            // and is still added as a fileName query parameter.
            if (fileName != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "fileName", fileName));
            // With no fileName the request lists attachments using only the item id in the path.
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetTrackerItemsAttachmentContents
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public System.IO.Stream GetTrackerItemsAttachmentContents(TrackerItemAttachmentRequest trackerItemAttachmentRequest, int operationIndex = 0)
        {
            // Unlike the other downloads, this takes a request model instead of path ids and
            // returns one stream for whatever that model selects.
            return GetTrackerItemsAttachmentContentsWithHttpInfo(trackerItemAttachmentRequest, operationIndex).Data;
        }

        /// <summary>
        /// GetTrackerItemsAttachmentContents
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<System.IO.Stream> GetTrackerItemsAttachmentContentsWithHttpInfo(TrackerItemAttachmentRequest trackerItemAttachmentRequest, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Post<System.IO.Stream>("/v3/items/attachments/content", GetTrackerItemsAttachmentContentsRequestOptions(trackerItemAttachmentRequest, operationIndex), this.Configuration);
            // This is sent as a POST because the selection travels in a JSON body; the path
            // /v3/items/attachments/content has no placeholders.
            return Checked("GetTrackerItemsAttachmentContents", localVarResponse);
        }

        /// <summary>
        /// GetTrackerItemsAttachmentContents
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<System.IO.Stream> GetTrackerItemsAttachmentContentsAsync(TrackerItemAttachmentRequest trackerItemAttachmentRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The async form of the request-model download hands back only the stream.
            return (await GetTrackerItemsAttachmentContentsWithHttpInfoAsync(trackerItemAttachmentRequest, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetTrackerItemsAttachmentContents
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<System.IO.Stream>> GetTrackerItemsAttachmentContentsWithHttpInfoAsync(TrackerItemAttachmentRequest trackerItemAttachmentRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PostAsync<System.IO.Stream>("/v3/items/attachments/content", GetTrackerItemsAttachmentContentsRequestOptions(trackerItemAttachmentRequest, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // This matches the sync POST apart from the cancellation token, and both take their
            // options from the same builder.
            return Checked("GetTrackerItemsAttachmentContents", localVarResponse);
        }

        /// <summary>
        /// Request options of GetTrackerItemsAttachmentContents: /v3/items/attachments/content
        /// </summary>
        private RequestOptions GetTrackerItemsAttachmentContentsRequestOptions(TrackerItemAttachmentRequest trackerItemAttachmentRequest, int operationIndex)
        {
            // Require runs before NewRequestOptions, so whatever it does with a missing request
            // model happens before any options object exists. It receives the parameter name and
            // an operation label written in a different style from the one used on the next line.
            Require(trackerItemAttachmentRequest, "trackerItemAttachmentRequest", "TrackerItemsAttachmentApi->GetTrackerItemsAttachmentContents");
            // This is the only builder here that declares application/json, because it is the only
            // one that sets Data as a serialized request body.
            var localVarRequestOptions = NewRequestOptions(new string[] { "application/json" }, "TrackerItemsAttachmentApi.GetTrackerItemsAttachmentContents", operationIndex);
            // The model is attached as the body object and there are no path, query, form or file
            // parameters; all selection data lives in this one object.
            localVarRequestOptions.Data = trackerItemAttachmentRequest;
            return localVarRequestOptions;
        }

        /// <summary>
        /// UpdateAttachmentOfTrackerItem
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public Attachment UpdateAttachmentOfTrackerItem(int itemId, int attachmentId, System.IO.Stream content = default(System.IO.Stream), string description = default(string), string descriptionFormat = default(string), int operationIndex = 0)
        {
            // This returns the updated Attachment model; every field argument is optional, so a
            // call with only the two ids is also sent.
            return UpdateAttachmentOfTrackerItemWithHttpInfo(itemId, attachmentId, content, description, descriptionFormat, operationIndex).Data;
        }

        /// <summary>
        /// UpdateAttachmentOfTrackerItem
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<Attachment> UpdateAttachmentOfTrackerItemWithHttpInfo(int itemId, int attachmentId, System.IO.Stream content = default(System.IO.Stream), string description = default(string), string descriptionFormat = default(string), int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Put<Attachment>("/v3/items/{itemId}/attachments/{attachmentId}", UpdateAttachmentOfTrackerItemRequestOptions(itemId, attachmentId, content, description, descriptionFormat, operationIndex), this.Configuration);
            // A PUT to the single-attachment URL, the same template used by the single GET and
            // DELETE.
            return Checked("UpdateAttachmentOfTrackerItem", localVarResponse);
        }

        /// <summary>
        /// UpdateAttachmentOfTrackerItem
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Attachment> UpdateAttachmentOfTrackerItemAsync(int itemId, int attachmentId, System.IO.Stream content = default(System.IO.Stream), string description = default(string), string descriptionFormat = default(string), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The async update wrapper unwraps Data after the await, as the sync form does.
            return (await UpdateAttachmentOfTrackerItemWithHttpInfoAsync(itemId, attachmentId, content, description, descriptionFormat, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// UpdateAttachmentOfTrackerItem
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Attachment>> UpdateAttachmentOfTrackerItemWithHttpInfoAsync(int itemId, int attachmentId, System.IO.Stream content = default(System.IO.Stream), string description = default(string), string descriptionFormat = default(string), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PutAsync<Attachment>("/v3/items/{itemId}/attachments/{attachmentId}", UpdateAttachmentOfTrackerItemRequestOptions(itemId, attachmentId, content, description, descriptionFormat, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // This shares its builder with the sync update, so the multipart layout is defined in
            // one place.
            return Checked("UpdateAttachmentOfTrackerItem", localVarResponse);
        }

        /// <summary>
        /// Request options of UpdateAttachmentOfTrackerItem: /v3/items/{itemId}/attachments/{attachmentId}
        /// </summary>
        private RequestOptions UpdateAttachmentOfTrackerItemRequestOptions(int itemId, int attachmentId, System.IO.Stream content, string description, string descriptionFormat, int operationIndex)
        {
            // multipart/form-data is declared because this request can carry a file part next to
            // text form fields, unlike the JSON-bodied POST above.
            var localVarRequestOptions = NewRequestOptions(new string[] { "multipart/form-data" }, "TrackerItemsAttachmentApi.UpdateAttachmentOfTrackerItem", operationIndex);
            // The two ids go into the URL path while the other arguments go into the multipart
            // body. For itemId 5 and attachmentId 9 the path is /v3/items/5/attachments/9.
            localVarRequestOptions.PathParameters.Add("itemId", ClientUtils.ParameterToString(itemId)); // path parameter
            localVarRequestOptions.PathParameters.Add("attachmentId", ClientUtils.ParameterToString(attachmentId)); // path parameter
            // A null stream leaves out the file part, so the request can change only the
            // description fields. The stream is added as received; this method neither reads nor
            // disposes it.
            if (content != null) localVarRequestOptions.FileParameters.Add("content", content);
            // Only null is skipped, so an empty description string is still sent as a form field.
            if (description != null) localVarRequestOptions.FormParameters.Add("description", ClientUtils.ParameterToString(description)); // form parameter
            // This follows the same null rule as description. The two text fields are independent,
            // so either one can be sent without the other.
            if (descriptionFormat != null) localVarRequestOptions.FormParameters.Add("descriptionFormat", ClientUtils.ParameterToString(descriptionFormat)); // form parameter
            // Each of the three optional parts is present only when its argument is non-null. If
            // none is supplied, the PUT carries only the path ids.
            return localVarRequestOptions;
        }

        /// <summary>
        /// UploadTrackerItemAttachment
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public List<Attachment> UploadTrackerItemAttachment(int itemId, System.IO.Stream attachments = default(System.IO.Stream), int operationIndex = 0)
        {
            // This returns a list of Attachment models although only one stream argument is taken.
            return UploadTrackerItemAttachmentWithHttpInfo(itemId, attachments, operationIndex).Data;
        }

        /// <summary>
        /// UploadTrackerItemAttachment
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<List<Attachment>> UploadTrackerItemAttachmentWithHttpInfo(int itemId, System.IO.Stream attachments = default(System.IO.Stream), int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Post<List<Attachment>>("/v3/items/{itemId}/attachments", UploadTrackerItemAttachmentRequestOptions(itemId, attachments, operationIndex), this.Configuration);
            // A POST to the collection URL creates attachments, and List<Attachment> asks the
            // client to deserialize an array response.
            return Checked("UploadTrackerItemAttachment", localVarResponse);
        }

        /// <summary>
        /// UploadTrackerItemAttachment
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Attachment>> UploadTrackerItemAttachmentAsync(int itemId, System.IO.Stream attachments = default(System.IO.Stream), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The async upload wrapper returns the deserialized list from the response's Data.
            return (await UploadTrackerItemAttachmentWithHttpInfoAsync(itemId, attachments, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// UploadTrackerItemAttachment
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Attachment>>> UploadTrackerItemAttachmentWithHttpInfoAsync(int itemId, System.IO.Stream attachments = default(System.IO.Stream), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PostAsync<List<Attachment>>("/v3/items/{itemId}/attachments", UploadTrackerItemAttachmentRequestOptions(itemId, attachments, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // This uses the same builder and Checked label as the sync upload, with the
            // cancellation token forwarded to PostAsync.
            return Checked("UploadTrackerItemAttachment", localVarResponse);
        }

        /// <summary>
        /// Request options of UploadTrackerItemAttachment: /v3/items/{itemId}/attachments
        /// </summary>
        private RequestOptions UploadTrackerItemAttachmentRequestOptions(int itemId, System.IO.Stream attachments, int operationIndex)
        {
            // The request is declared as multipart/form-data because the attachment travels as a
            // file part rather than a serialized body.
            var localVarRequestOptions = NewRequestOptions(new string[] { "multipart/form-data" }, "TrackerItemsAttachmentApi.UploadTrackerItemAttachment", operationIndex);
            // Only itemId is placed in the path. For itemId 42 the upload posts to
            // /v3/items/42/attachments.
            localVarRequestOptions.PathParameters.Add("itemId", ClientUtils.ParameterToString(itemId)); // path parameter
            // The file part is named attachments. A null stream adds no part, and the POST is
            // still sent with only the path id.
            if (attachments != null) localVarRequestOptions.FileParameters.Add("attachments", attachments);
            return localVarRequestOptions;
        }
    }
}

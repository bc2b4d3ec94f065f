using System;
using MelteBex.Components.Codebeamer.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IAttachmentApiSync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Remove an Attachment.
        /// </summary>
        /// <remarks>
        /// Removes an entity that is not in use.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentId">ID of the Attachment to remove.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        void DeleteAttachment(int attachmentId, int operationIndex = 0);

        /// <summary>
        /// Remove an Attachment.
        /// </summary>
        /// <remarks>
        /// Removes an entity that is not in use.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentId">ID of the Attachment to remove.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of Object(void)</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Object> DeleteAttachmentWithHttpInfo(int attachmentId, int operationIndex = 0);
        /// <summary>
        /// Return an Attachment.
        /// </summary>
        /// <remarks>
        /// Returns details of an Attachment.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentId">The ID of the Attachment to be returned.</param>
        /// <param name="Version">A specific version any Tracker Item, Document or Wiki-page (an Artifact). (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>Attachment</returns>
        Attachment GetAttachment(int attachmentId, int? Version = default(int?), int operationIndex = 0);

        /// <summary>
        /// Return an Attachment.
        /// </summary>
        /// <remarks>
        /// Returns details of an Attachment.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentId">The ID of the Attachment to be returned.</param>
        /// <param name="Version">A specific version any Tracker Item, Document or Wiki-page (an Artifact). (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of Attachment</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Attachment> GetAttachmentWithHttpInfo(int attachmentId, int? Version = default(int?), int operationIndex = 0);
        /// <summary>
        /// Returns the content of an Attachment.
        /// </summary>
        /// <remarks>
        /// Provides access to the content of the file specified by this Attachment. Is a file stream/blob (binary)
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentId">The ID of the Attachment to be returned.</param>
        /// <param name="Version">A specific version any Tracker Item, Document or Wiki-page (an Artifact). (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>System.IO.Stream</returns>
        Stream GetAttachmentContent(int attachmentId, int? Version = default(int?), int operationIndex = 0);

        /// <summary>
        /// Returns the content of an Attachment.
        /// </summary>
        /// <remarks>
        /// Provides access to the content of the file specified by this Attachment. Is a file stream/blob (binary)
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentId">The ID of the Attachment to be returned.</param>
        /// <param name="Version">A specific version any Tracker Item, Document or Wiki-page (an Artifact). (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of System.IO.Stream</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Stream> GetAttachmentContentWithHttpInfo(int attachmentId, int? Version = default(int?), int operationIndex = 0);
        /// <summary>
        /// Returns version history details of an Attachment
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentId">ID of the Attachment to be returned.</param>
        /// <param name="page">Result page index number. (optional)</param>
        /// <param name="pageSize">Number of return entities per page (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ArtifactRevisionSearchResult</returns>
        ArtifactRevisionSearchResult GetAttachmentHistory(int attachmentId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0);

        /// <summary>
        /// Returns version history details of an Attachment
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentId">ID of the Attachment to be returned.</param>
        /// <param name="page">Result page index number. (optional)</param>
        /// <param name="pageSize">Number of return entities per page (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of ArtifactRevisionSearchResult</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<ArtifactRevisionSearchResult> GetAttachmentHistoryWithHttpInfo(int attachmentId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0);
        /// <summary>
        /// Reinstates an Artifact (Tracker Item, Document, WikiPage...) of designated version.
        /// </summary>
        /// <remarks>
        /// Returns the restored entity.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentId">The ID of the artifact to get.</param>
        /// <param name="Version">The version of the artifact to get.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>Attachment</returns>
        Attachment RestoreAttachment(int attachmentId, int Version, int operationIndex = 0);

        /// <summary>
        /// Reinstates an Artifact (Tracker Item, Document, WikiPage...) of designated version.
        /// </summary>
        /// <remarks>
        /// Returns the restored entity.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentId">The ID of the artifact to get.</param>
        /// <param name="Version">The version of the artifact to get.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of Attachment</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Attachment> RestoreAttachmentWithHttpInfo(int attachmentId, int Version, int operationIndex = 0);
        /// <remarks>
        /// sets / changes content of attachment for a codebeamer document
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentId">ID of the Attachment to update.</param>
        /// <param name="content">The blob/file content. Do NOT specify this if not binary content is to be set. (optional)</param>
        /// <param name="description">Only if Attachment content to be set: description to the attachment. (optional)</param>
        /// <param name="descriptionFormat">Only if Attachment content to be set: description format that designates format of the description.(&#x27;PlainText&#x27;, &#x27;CodeBeamerWiki&#x27;, &#x27;Html&#x27;, &#x27;Markdown&#x27;) (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>Attachment</returns>
        Attachment UpdateAttachment(int attachmentId, Stream content = default(System.IO.Stream), string description = default(string), string descriptionFormat = default(string), int operationIndex = 0);

        /// <remarks>
        /// sets / changes content of attachment for a codebeamer document
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentId">ID of the Attachment to update.</param>
        /// <param name="content">The blob/file content. Do NOT specify this if not binary content is to be set. (optional)</param>
        /// <param name="description">Only if Attachment content to be set: description to the attachment. (optional)</param>
        /// <param name="descriptionFormat">Only if Attachment content to be set: description format that designates format of the description.(&#x27;PlainText&#x27;, &#x27;CodeBeamerWiki&#x27;, &#x27;Html&#x27;, &#x27;Markdown&#x27;) (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of Attachment</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Attachment> UpdateAttachmentWithHttpInfo(int attachmentId, Stream content = default(System.IO.Stream), string description = default(string), string descriptionFormat = default(string), int operationIndex = 0);
        #endregion Synchronous Operations
    }

    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IAttachmentApiAsync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Asynchronous Operations
        /// <summary>
        /// Remove an Attachment.
        /// </summary>
        /// <remarks>
        /// Removes an entity that is not in use.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentId">ID of the Attachment to remove.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task DeleteAttachmentAsync(int attachmentId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Remove an Attachment.
        /// </summary>
        /// <remarks>
        /// Removes an entity that is not in use.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentId">ID of the Attachment to remove.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Object>> DeleteAttachmentWithHttpInfoAsync(int attachmentId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Return an Attachment.
        /// </summary>
        /// <remarks>
        /// Returns details of an Attachment.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentId">The ID of the Attachment to be returned.</param>
        /// <param name="Version">A specific version any Tracker Item, Document or Wiki-page (an Artifact). (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of Attachment</returns>
        System.Threading.Tasks.Task<Attachment> GetAttachmentAsync(int attachmentId, int? Version = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Return an Attachment.
        /// </summary>
        /// <remarks>
        /// Returns details of an Attachment.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentId">The ID of the Attachment to be returned.</param>
        /// <param name="Version">A specific version any Tracker Item, Document or Wiki-page (an Artifact). (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (Attachment)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Attachment>> GetAttachmentWithHttpInfoAsync(int attachmentId, int? Version = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Returns the content of an Attachment.
        /// </summary>
        /// <remarks>
        /// Provides access to the content of the file specified by this Attachment. Is a file stream/blob (binary)
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentId">The ID of the Attachment to be returned.</param>
        /// <param name="Version">A specific version any Tracker Item, Document or Wiki-page (an Artifact). (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of System.IO.Stream</returns>
        System.Threading.Tasks.Task<Stream> GetAttachmentContentAsync(int attachmentId, int? Version = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Returns the content of an Attachment.
        /// </summary>
        /// <remarks>
        /// Provides access to the content of the file specified by this Attachment. Is a file stream/blob (binary)
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentId">The ID of the Attachment to be returned.</param>
        /// <param name="Version">A specific version any Tracker Item, Document or Wiki-page (an Artifact). (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (System.IO.Stream)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Stream>> GetAttachmentContentWithHttpInfoAsync(int attachmentId, int? Version = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Returns version history details of an Attachment
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentId">ID of the Attachment to be returned.</param>
        /// <param name="page">Result page index number. (optional)</param>
        /// <param name="pageSize">Number of return entities per page (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ArtifactRevisionSearchResult</returns>
        System.Threading.Tasks.Task<ArtifactRevisionSearchResult> GetAttachmentHistoryAsync(int attachmentId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Returns version history details of an Attachment
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentId">ID of the Attachment to be returned.</param>
        /// <param name="page">Result page index number. (optional)</param>
        /// <param name="pageSize">Number of return entities per page (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (ArtifactRevisionSearchResult)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<ArtifactRevisionSearchResult>> GetAttachmentHistoryWithHttpInfoAsync(int attachmentId, int? page = default(int?), int? pageSize = default(int?), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Reinstates an Artifact (Tracker Item, Document, WikiPage...) of designated version.
        /// </summary>
        /// <remarks>
        /// Returns the restored entity.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentId">The ID of the artifact to get.</param>
        /// <param name="Version">The version of the artifact to get.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of Attachment</returns>
        System.Threading.Tasks.Task<Attachment> RestoreAttachmentAsync(int attachmentId, int Version, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Reinstates an Artifact (Tracker Item, Document, WikiPage...) of designated version.
        /// </summary>
        /// <remarks>
        /// Returns the restored entity.
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentId">The ID of the artifact to get.</param>
        /// <param name="Version">The version of the artifact to get.</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (Attachment)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Attachment>> RestoreAttachmentWithHttpInfoAsync(int attachmentId, int Version, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        /// <remarks>
        /// sets / changes content of attachment for a codebeamer document
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentId">ID of the Attachment to update.</param>
        /// <param name="content">The blob/file content. Do NOT specify this if not binary content is to be set. (optional)</param>
        /// <param name="description">Only if Attachment content to be set: description to the attachment. (optional)</param>
        /// <param name="descriptionFormat">Only if Attachment content to be set: description format that designates format of the description.(&#x27;PlainText&#x27;, &#x27;CodeBeamerWiki&#x27;, &#x27;Html&#x27;, &#x27;Markdown&#x27;) (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of Attachment</returns>
        System.Threading.Tasks.Task<Attachment> UpdateAttachmentAsync(int attachmentId, Stream content = default(System.IO.Stream), string description = default(string), string descriptionFormat = default(string), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));

        /// <remarks>
        /// sets / changes content of attachment for a codebeamer document
        /// </remarks>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="attachmentId">ID of the Attachment to update.</param>
        /// <param name="content">The blob/file content. Do NOT specify this if not binary content is to be set. (optional)</param>
        /// <param name="description">Only if Attachment content to be set: description to the attachment. (optional)</param>
        /// <param name="descriptionFormat">Only if Attachment content to be set: description format that designates format of the description.(&#x27;PlainText&#x27;, &#x27;CodeBeamerWiki&#x27;, &#x27;Html&#x27;, &#x27;Markdown&#x27;) (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <param name="cancellationToken">Cancellation Token to cancel the request.</param>
        /// <returns>Task of ApiResponse (Attachment)</returns>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Attachment>> UpdateAttachmentWithHttpInfoAsync(int attachmentId, Stream content = default(System.IO.Stream), string description = default(string), string descriptionFormat = default(string), int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default(CancellationToken));
        #endregion Asynchronous Operations
    }
}

/*
 * Declares two operations on a wiki page, posting a comment and fetching an attachment by name.
 * Each comes as a plain method plus a WithHttpInfo twin that returns the ApiResponse wrapper. A
 * blocking interface and a task-based interface mirror each other member for member. Both
 * operations take the wiki id first and end with an operationIndex that defaults to 0.
 */
using System.Collections.Generic;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    public interface IWikisCommentApiSync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// comment has no default and must always be given. attachments is a single Stream, not a
        /// list, and commentFormat is a string; both are optional and default to null. The call
        /// returns a list of AttachmentReference.
        /// </summary>
        List<AttachmentReference> CommentOnWiki(int wikiId, string comment, System.IO.Stream attachments = null, string commentFormat = null, int operationIndex = 0);

        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AttachmentReference>> CommentOnWikiWithHttpInfo(int wikiId, string comment, System.IO.Stream attachments = null, string commentFormat = null, int operationIndex = 0);

        /// <summary>
        /// Looks up an attachment by the wiki id plus its fileName string and returns a single
        /// Attachment rather than a list.
        /// </summary>
        Attachment GetAttachmentByName(int wikiId, string fileName, int operationIndex = 0);

        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Attachment> GetAttachmentByNameWithHttpInfo(int wikiId, string fileName, int operationIndex = 0);
        #endregion Synchronous Operations
    }

    public interface IWikisCommentApiAsync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Asynchronous Operations
        /// <summary>
        /// Keeps comment required and attachments and commentFormat optional, in the same order as
        /// the sync form, with the CancellationToken as the last parameter.
        /// </summary>
        System.Threading.Tasks.Task<List<AttachmentReference>> CommentOnWikiAsync(int wikiId, string comment, System.IO.Stream attachments = null, string commentFormat = null, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AttachmentReference>>> CommentOnWikiWithHttpInfoAsync(int wikiId, string comment, System.IO.Stream attachments = null, string commentFormat = null, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Attachment> GetAttachmentByNameAsync(int wikiId, string fileName, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Attachment>> GetAttachmentByNameWithHttpInfoAsync(int wikiId, string fileName, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);
        #endregion Asynchronous Operations
    }
}

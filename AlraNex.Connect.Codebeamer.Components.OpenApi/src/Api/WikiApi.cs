/*
 * Declares the wiki-page operations as two contracts, one blocking and one task-based, and both
 * extend the IApiAccessor interface from the MelteBex client namespace. Every operation comes as a
 * pair. The plain method returns the deserialized result, or nothing for delete, lock and unlock.
 * Its WithHttpInfo twin takes identical parameters and returns the ApiResponse wrapper instead.
 * Each of the thirteen async pairs mirrors a sync pair, adding an Async suffix and a trailing
 * CancellationToken. Every method ends with an operationIndex parameter that defaults to 0, so
 * callers can leave it off.
 */
using System;
using System.Collections.Generic;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// This is the blocking half of the contract, and code holding only this interface cannot make
    /// task-based calls. A signature change here needs a matching change in IWikiApiAsync to keep
    /// the two interfaces parallel.
    /// </summary>
    public interface IWikiApiSync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Returns a LockInfo for the page and needs only the page id. LockWikiPage needs a
        /// LockRequest as well, while UnlockWikiPage again needs only the id.
        /// </summary>
        LockInfo CheckWikiPageLock(int wikiId, int operationIndex = 0);

        /// <summary>
        /// Makes the same call as CheckWikiPageLock, but returns the LockInfo inside the
        /// ApiResponse wrapper. Use it when the caller needs more of the HTTP exchange than the
        /// body.
        /// </summary>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.LockInfo> CheckWikiPageLockWithHttpInfo(int wikiId, int operationIndex = 0);

        /// <summary>
        /// Sends the whole WikiPage model as the request. It returns a WikiPage rather than an id,
        /// so the created page comes back as a full model.
        /// </summary>
        WikiPage CreateWikiPage(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiPage wikiPage, int operationIndex = 0);

        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiPage> CreateWikiPageWithHttpInfo(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiPage wikiPage, int operationIndex = 0);

        /// <summary>
        /// Deletes by id and returns nothing. A caller that needs to inspect the outcome uses
        /// DeleteWikiPageWithHttpInfo, whose ApiResponse&lt;Object&gt; carries what this void form
        /// discards.
        /// </summary>
        void DeleteWikiPage(int wikiId, int operationIndex = 0);

        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Object> DeleteWikiPageWithHttpInfo(int wikiId, int operationIndex = 0);

        /// <summary>
        /// version is a nullable int that defaults to null, so callers may omit it here.
        /// RestoreWikiPageContent, by contrast, requires a non-nullable version.
        /// </summary>
        WikiPage GetWikiPage(int wikiId, int? version = default, int operationIndex = 0);

        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiPage> GetWikiPageWithHttpInfo(int wikiId, int? version = default, int operationIndex = 0);

        /// <summary>
        /// page and pageSize let a caller request the history in slices. Both default to null, so
        /// either can be omitted. The result is a search-result type, not the plain lists returned
        /// by the permission calls.
        /// </summary>
        ArtifactRevisionSearchResult GetWikiPageHistory(int wikiId, int? page = default, int? pageSize = default, int operationIndex = 0);

        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ArtifactRevisionSearchResult> GetWikiPageHistoryWithHttpInfo(int wikiId, int? page = default, int? pageSize = default, int operationIndex = 0);

        /// <summary>
        /// Returns List&lt;AccessPermission&gt;, the same type SetWikiPermissions returns, so the
        /// result of a read and of a write can be compared directly.
        /// </summary>
        List<AccessPermission> GetWikiPermissions(int wikiId, int operationIndex = 0);

        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AccessPermission>> GetWikiPermissionsWithHttpInfo(int wikiId, int operationIndex = 0);

        /// <summary>
        /// Needs both the page id and a LockRequest body, and returns nothing. CheckWikiPageLock is
        /// the call in this interface that returns LockInfo for the same id.
        /// </summary>
        void LockWikiPage(int wikiId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.LockRequest lockRequest, int operationIndex = 0);

        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Object> LockWikiPageWithHttpInfo(int wikiId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.LockRequest lockRequest, int operationIndex = 0);

        /// <summary>
        /// Takes markup supplied in a WikiRenderRequest and returns the result as a plain string.
        /// It is keyed by projectId rather than a wiki id, unlike RenderWikiPage, which renders a
        /// stored page by wikiId.
        /// </summary>
        string RenderWikiMarkup(int projectId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiRenderRequest wikiRenderRequest, int operationIndex = 0);

        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<string> RenderWikiMarkupWithHttpInfo(int projectId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiRenderRequest wikiRenderRequest, int operationIndex = 0);

        /// <summary>
        /// Returns the rendered page as a string. version is nullable and defaults to null, the
        /// same as in GetWikiPage, so one version value can be passed to both calls.
        /// </summary>
        string RenderWikiPage(int wikiId, int? version = default, int operationIndex = 0);

        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<string> RenderWikiPageWithHttpInfo(int wikiId, int? version = default, int operationIndex = 0);

        /// <summary>
        /// version here is a required int, unlike the nullable version in GetWikiPage and
        /// RenderWikiPage. The call returns the resulting WikiPage.
        /// </summary>
        WikiPage RestoreWikiPageContent(int wikiId, int version, int operationIndex = 0);

        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiPage> RestoreWikiPageContentWithHttpInfo(int wikiId, int version, int operationIndex = 0);

        /// <summary>
        /// Sends an AccessPermissionsRequest and returns the resulting permission list. recursive
        /// is a nullable bool that defaults to null, so a caller can pass true, false or nothing.
        /// </summary>
        List<AccessPermission> SetWikiPermissions(int wikiId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AccessPermissionsRequest accessPermissionsRequest, bool? recursive = default, int operationIndex = 0);

        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AccessPermission>> SetWikiPermissionsWithHttpInfo(int wikiId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AccessPermissionsRequest accessPermissionsRequest, bool? recursive = default, int operationIndex = 0);

        /// <summary>
        /// Needs only the page id and no request body, in contrast to LockWikiPage.
        /// </summary>
        void UnlockWikiPage(int wikiId, int operationIndex = 0);

        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<Object> UnlockWikiPageWithHttpInfo(int wikiId, int operationIndex = 0);

        /// <summary>
        /// The id parameter is named itemId here, while the other page operations call it wikiId,
        /// so callers using named arguments must write itemId. The full WikiPage model is sent and
        /// a WikiPage is returned.
        /// </summary>
        WikiPage UpdateWikiPage(int itemId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiPage wikiPage, int operationIndex = 0);

        AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiPage> UpdateWikiPageWithHttpInfo(int itemId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiPage wikiPage, int operationIndex = 0);
        #endregion Synchronous Operations
    }

    /// <summary>
    /// This is the task-based half of the contract. Each member matches the sync member of the same
    /// name without the Async suffix, with the same parameters plus a trailing CancellationToken.
    /// </summary>
    public interface IWikiApiAsync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        #region Asynchronous Operations
        /// <summary>
        /// The task yields the LockInfo. The default CancellationToken is CancellationToken.None,
        /// which never requests cancellation.
        /// </summary>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.LockInfo> CheckWikiPageLockAsync(int wikiId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.LockInfo>> CheckWikiPageLockWithHttpInfoAsync(int wikiId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiPage> CreateWikiPageAsync(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiPage wikiPage, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiPage>> CreateWikiPageWithHttpInfoAsync(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiPage wikiPage, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// The async form of a void operation returns a non-generic Task, so awaiting it yields no
        /// value. The WithHttpInfo variant returns Task&lt;ApiResponse&lt;object&gt;&gt; instead.
        /// </summary>
        System.Threading.Tasks.Task DeleteWikiPageAsync(int wikiId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<object>> DeleteWikiPageWithHttpInfoAsync(int wikiId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiPage> GetWikiPageAsync(int wikiId, int? version = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiPage>> GetWikiPageWithHttpInfoAsync(int wikiId, int? version = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ArtifactRevisionSearchResult> GetWikiPageHistoryAsync(int wikiId, int? page = default, int? pageSize = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ArtifactRevisionSearchResult>> GetWikiPageHistoryWithHttpInfoAsync(int wikiId, int? page = default, int? pageSize = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Uses the short List&lt;AccessPermission&gt; spelling through the using directives, while
        /// the WithHttpInfo twin spells out the full namespace. Both name the same type.
        /// </summary>
        System.Threading.Tasks.Task<List<AccessPermission>> GetWikiPermissionsAsync(int wikiId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AccessPermission>>> GetWikiPermissionsWithHttpInfoAsync(int wikiId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task LockWikiPageAsync(int wikiId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.LockRequest lockRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<object>> LockWikiPageWithHttpInfoAsync(int wikiId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.LockRequest lockRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<string> RenderWikiMarkupAsync(int projectId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiRenderRequest wikiRenderRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<string>> RenderWikiMarkupWithHttpInfoAsync(int projectId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiRenderRequest wikiRenderRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<string> RenderWikiPageAsync(int wikiId, int? version = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<string>> RenderWikiPageWithHttpInfoAsync(int wikiId, int? version = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiPage> RestoreWikiPageContentAsync(int wikiId, int version, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiPage>> RestoreWikiPageContentWithHttpInfoAsync(int wikiId, int version, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// recursive sits between the request body and operationIndex. Positional callers must
        /// therefore pass it, even as null, before operationIndex and the cancellationToken.
        /// </summary>
        System.Threading.Tasks.Task<List<AccessPermission>> SetWikiPermissionsAsync(int wikiId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AccessPermissionsRequest accessPermissionsRequest, bool? recursive = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AccessPermission>>> SetWikiPermissionsWithHttpInfoAsync(int wikiId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.AccessPermissionsRequest accessPermissionsRequest, bool? recursive = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task UnlockWikiPageAsync(int wikiId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<object>> UnlockWikiPageWithHttpInfoAsync(int wikiId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Keeps the itemId parameter name of the sync UpdateWikiPage, so named arguments written
        /// for one form also work for the other.
        /// </summary>
        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiPage> UpdateWikiPageAsync(int itemId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiPage wikiPage, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);

        System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiPage>> UpdateWikiPageWithHttpInfoAsync(int itemId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiPage wikiPage, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default);
        #endregion Asynchronous Operations
    }
}

/*
 * Wraps the project routes of a REST API under /v3/projects as typed calls, built on the shared
 * members of ApiAccessorBase. Each of the ten operations follows one pattern. A private builder
 * assembles a RequestOptions from path values, optional query values, an optional body, an
 * operation name and an index. A WithHttpInfo method sends it through Client or AsynchronousClient
 * with the operation's HTTP verb and hands the response to Checked, and a plain method keeps only
 * its Data. Sync and async variants share one builder, so a routing or parameter change made there
 * reaches both.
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
    public partial interface IProjectApi : IProjectApiSync, IProjectApiAsync
    {

    }

    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial class ProjectApi : ApiAccessorBase, IProjectApi
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectApi"/> class from the connection values of an authentication provider.
        /// </summary>
        public ProjectApi(IOpenApiConfiguration configuration) : base(configuration)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectApi"/> class using a Configuration object and client instance.
        /// </summary>
        public ProjectApi(MelteBex.Components.Codebeamer.OpenApi.Client.ISynchronousClient client, MelteBex.Components.Codebeamer.OpenApi.Client.IAsynchronousClient asyncClient, IReadableConfiguration configuration)
            : base(client, asyncClient, configuration)
        {
        }

        /// <summary>
        /// CreateTracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Tracker CreateTracker(int projectId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Tracker tracker, int? templateId = default, int operationIndex = 0)
        {
            // Keeps only the Data of the response. Callers who also need the ApiResponse wrapper
            // call CreateTrackerWithHttpInfo instead. A null templateId, the default, means no
            // templateId value is put in the query string at all.
            return CreateTrackerWithHttpInfo(projectId, tracker, templateId, operationIndex).Data;
        }

        /// <summary>
        /// CreateTracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Tracker> CreateTrackerWithHttpInfo(int projectId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Tracker tracker, int? templateId = default, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Post<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Tracker>("/v3/projects/{projectId}/trackers", CreateTrackerRequestOptions(projectId, tracker, templateId, operationIndex), this.Configuration);
            // CreateTrackerRequestOptions runs as an argument before Post is entered, so the
            // Require check on tracker happens before any request is sent. Checked receives the
            // operation name and the raw response, and its result is what this method returns. The
            // same route is used with GET by GetTrackers, so the verb alone separates creating a
            // tracker from listing them.
            return Checked("CreateTracker", localVarResponse);
        }

        /// <summary>
        /// CreateTracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Tracker> CreateTrackerAsync(int projectId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Tracker tracker, int? templateId = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // ConfigureAwait(false) lets the continuation run without returning to the caller's
            // synchronization context. The awaited ApiResponse is then reduced to its Data,
            // mirroring the synchronous CreateTracker.
            return (await CreateTrackerWithHttpInfoAsync(projectId, tracker, templateId, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// CreateTracker
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Tracker>> CreateTrackerWithHttpInfoAsync(int projectId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Tracker tracker, int? templateId = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PostAsync<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Tracker>("/v3/projects/{projectId}/trackers", CreateTrackerRequestOptions(projectId, tracker, templateId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // Uses the same builder and route as the synchronous path, so both variants send
            // identical requests. The cancellation token is handed only to PostAsync, so it can
            // affect the network call but not the building of options or the Checked step.
            return Checked("CreateTracker", localVarResponse);
        }

        /// <summary>
        /// Request options of CreateTracker: /v3/projects/{projectId}/trackers
        /// </summary>
        private RequestOptions CreateTrackerRequestOptions(int projectId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Tracker tracker, int? templateId, int operationIndex)
        {
            // Comes before anything else in the builder, so both the sync and async paths apply
            // the check before a RequestOptions object exists. The label passes the operation as
            // ProjectApi->CreateTracker, a different form from the dotted name used on the next
            // line.
            Require(tracker, "tracker", "ProjectApi->CreateTracker");
            // The one-entry application/json array appears in this file only in builders that
            // attach a body through Data; bodyless reads pass an empty array. operationIndex is
            // forwarded unchanged from the public caller, where it defaults to 0.
            var localVarRequestOptions = NewRequestOptions(new string[] { "application/json" }, "ProjectApi.CreateTracker", operationIndex);
            // The key is spelled exactly like the {projectId} placeholder in the route string.
            // ParameterToString turns the int into path text, so projectId 42 yields a request to
            // /v3/projects/42/trackers.
            localVarRequestOptions.PathParameters.Add("projectId", ClientUtils.ParameterToString(projectId)); // path parameter
            // The tracker model travels as the request body, while templateId, the only other
            // value, travels in the query string.
            localVarRequestOptions.Data = tracker;
            // The template is optional. With templateId null no query entry is added. With
            // templateId 7, one entry named templateId with value 7 is appended to
            // QueryParameters.
            if (templateId != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "templateId", templateId));
            // The finished options hold the path value, the body and the optional query value. The
            // calling WithHttpInfo method pairs them with the POST verb and the route template.
            return localVarRequestOptions;
        }

        /// <summary>
        /// DeployConfiguration
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Project DeployConfiguration(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.DeployProject deployProject, int operationIndex = 0)
        {
            // Returns the Project that the deploy call answers with, without the ApiResponse
            // wrapper. It takes no project id, because the route it targets has no placeholder.
            return DeployConfigurationWithHttpInfo(deployProject, operationIndex).Data;
        }

        /// <summary>
        /// DeployConfiguration
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Project> DeployConfigurationWithHttpInfo(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.DeployProject deployProject, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Post<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Project>("/v3/projects/deploy", DeployConfigurationRequestOptions(deployProject, operationIndex), this.Configuration);
            // The route /v3/projects/deploy has no placeholders, so the builder adds no path
            // values and the DeployProject body is the only payload. Checked gets the name
            // DeployConfiguration for this response.
            return Checked("DeployConfiguration", localVarResponse);
        }

        /// <summary>
        /// DeployConfiguration
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Project> DeployConfigurationAsync(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.DeployProject deployProject, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // Awaits the async WithHttpInfo variant without resuming on the captured context, then
            // returns only its Data, as the synchronous DeployConfiguration does.
            return (await DeployConfigurationWithHttpInfoAsync(deployProject, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// DeployConfiguration
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Project>> DeployConfigurationWithHttpInfoAsync(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.DeployProject deployProject, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PostAsync<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Project>("/v3/projects/deploy", DeployConfigurationRequestOptions(deployProject, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // Both variants post the options built by DeployConfigurationRequestOptions. That
            // builder, including its Require call, runs before PostAsync is awaited, so the check
            // happens before any network work starts.
            return Checked("DeployConfiguration", localVarResponse);
        }

        /// <summary>
        /// Request options of DeployConfiguration: /v3/projects/deploy
        /// </summary>
        private RequestOptions DeployConfigurationRequestOptions(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.DeployProject deployProject, int operationIndex)
        {
            // Checked first, as in every body-sending builder in this file: CreateTracker,
            // DeployConfiguration, SearchAllTrackersInProject and SearchProjects.
            Require(deployProject, "deployProject", "ProjectApi->DeployConfiguration");
            // A body operation, hence the application/json entry. No path or query values follow
            // because the route has none.
            var localVarRequestOptions = NewRequestOptions(new string[] { "application/json" }, "ProjectApi.DeployConfiguration", operationIndex);
            // The DeployProject model is the whole payload of this call.
            localVarRequestOptions.Data = deployProject;
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetMembersOfProject
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Model.MemberReferenceSearchResult GetMembersOfProject(int projectId, int? page = default, int? pageSize = default, int operationIndex = 0)
        {
            // A paged read of project members. page and pageSize are nullable, and each one
            // reaches the query string only when it has a value.
            return GetMembersOfProjectWithHttpInfo(projectId, page, pageSize, operationIndex).Data;
        }

        /// <summary>
        /// GetMembersOfProject
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.MemberReferenceSearchResult> GetMembersOfProjectWithHttpInfo(int projectId, int? page = default, int? pageSize = default, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.MemberReferenceSearchResult>("/v3/projects/{projectId}/members", GetMembersOfProjectRequestOptions(projectId, page, pageSize, operationIndex), this.Configuration);
            // Sends a GET with projectId in the path and any paging values in the query. Checked
            // sees the name GetMembersOfProject, without the ProjectApi prefix that the builder
            // passes to NewRequestOptions.
            return Checked("GetMembersOfProject", localVarResponse);
        }

        /// <summary>
        /// GetMembersOfProject
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.MemberReferenceSearchResult> GetMembersOfProjectAsync(int projectId, int? page = default, int? pageSize = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // Returns only the Data of the async response. Paging arguments and operationIndex
            // pass straight through to the WithHttpInfo variant.
            return (await GetMembersOfProjectWithHttpInfoAsync(projectId, page, pageSize, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetMembersOfProject
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.MemberReferenceSearchResult>> GetMembersOfProjectWithHttpInfoAsync(int projectId, int? page = default, int? pageSize = default, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.MemberReferenceSearchResult>("/v3/projects/{projectId}/members", GetMembersOfProjectRequestOptions(projectId, page, pageSize, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // Same route and builder as the synchronous call, so the rule that null paging values
            // are left out holds for both. The token goes only to GetAsync.
            return Checked("GetMembersOfProject", localVarResponse);
        }

        /// <summary>
        /// Request options of GetMembersOfProject: /v3/projects/{projectId}/members
        /// </summary>
        private RequestOptions GetMembersOfProjectRequestOptions(int projectId, int? page, int? pageSize, int operationIndex)
        {
            // Passes an empty array because this GET sends no body. Every read operation in this
            // file does the same.
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "ProjectApi.GetMembersOfProject", operationIndex);
            // Fills the {projectId} placeholder of /v3/projects/{projectId}/members. For example,
            // projectId 5 yields a request to /v3/projects/5/members.
            localVarRequestOptions.PathParameters.Add("projectId", ClientUtils.ParameterToString(projectId)); // path parameter
            // page and pageSize are handled independently. page 2 with pageSize null adds only a
            // page entry, and both null leave the request with no paging values at all.
            if (page != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "page", page));
            // Follows the same rule as page: a null pageSize is left out rather than sent empty.
            if (pageSize != null) localVarRequestOptions.QueryParameters.Add(ClientUtils.ParameterToMultiMap("", "pageSize", pageSize));
            // Returns options with one path value and zero, one or two query entries, depending on
            // which paging values were given.
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetProjectById
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Project GetProjectById(int projectId, int operationIndex = 0)
        {
            // Fetches one project by its numeric id and returns the deserialized Project without
            // the ApiResponse wrapper.
            return GetProjectByIdWithHttpInfo(projectId, operationIndex).Data;
        }

        /// <summary>
        /// GetProjectById
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Project> GetProjectByIdWithHttpInfo(int projectId, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Project>("/v3/projects/{projectId}", GetProjectByIdRequestOptions(projectId, operationIndex), this.Configuration);
            // A GET on /v3/projects/{projectId} with no query or body. Checked's result becomes
            // the returned ApiResponse.
            return Checked("GetProjectById", localVarResponse);
        }

        /// <summary>
        /// GetProjectById
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Project> GetProjectByIdAsync(int projectId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // The async counterpart of GetProjectById. It awaits without resuming on the captured
            // context and keeps only Data.
            return (await GetProjectByIdWithHttpInfoAsync(projectId, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetProjectById
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Project>> GetProjectByIdWithHttpInfoAsync(int projectId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Project>("/v3/projects/{projectId}", GetProjectByIdRequestOptions(projectId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // Shares GetProjectByIdRequestOptions with the synchronous path. The cancellation
            // token is passed only to GetAsync.
            return Checked("GetProjectById", localVarResponse);
        }

        /// <summary>
        /// Request options of GetProjectById: /v3/projects/{projectId}
        /// </summary>
        private RequestOptions GetProjectByIdRequestOptions(int projectId, int operationIndex)
        {
            // No body and no query values are involved, so the empty array and the operation name
            // are all the builder passes here.
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "ProjectApi.GetProjectById", operationIndex);
            // The single path value. Its key must keep matching the {projectId} placeholder in the
            // route used by both variants.
            localVarRequestOptions.PathParameters.Add("projectId", ClientUtils.ParameterToString(projectId)); // path parameter
            // Returns options that carry only the project id, the operation name and the index.
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetProjectRolesOfMember
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectMemberPermissions GetProjectRolesOfMember(int projectId, int userId, int operationIndex = 0)
        {
            // Returns the permissions of one user within one project. Both ids are required ints,
            // with no optional arguments besides operationIndex.
            return GetProjectRolesOfMemberWithHttpInfo(projectId, userId, operationIndex).Data;
        }

        /// <summary>
        /// GetProjectRolesOfMember
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectMemberPermissions> GetProjectRolesOfMemberWithHttpInfo(int projectId, int userId, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectMemberPermissions>("/v3/projects/{projectId}/members/{userId}/permissions", GetProjectRolesOfMemberRequestOptions(projectId, userId, operationIndex), this.Configuration);
            // The route holds two placeholders, {projectId} and {userId}. Both are filled by the
            // builder before the GET is sent, and then Checked handles the response.
            return Checked("GetProjectRolesOfMember", localVarResponse);
        }

        /// <summary>
        /// GetProjectRolesOfMember
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectMemberPermissions> GetProjectRolesOfMemberAsync(int projectId, int userId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // Awaits the async WithHttpInfo variant and returns only its ProjectMemberPermissions
            // Data.
            return (await GetProjectRolesOfMemberWithHttpInfoAsync(projectId, userId, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetProjectRolesOfMember
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectMemberPermissions>> GetProjectRolesOfMemberWithHttpInfoAsync(int projectId, int userId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectMemberPermissions>("/v3/projects/{projectId}/members/{userId}/permissions", GetProjectRolesOfMemberRequestOptions(projectId, userId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // Uses the same two-placeholder route and builder as the synchronous method, so both
            // variants address the same member.
            return Checked("GetProjectRolesOfMember", localVarResponse);
        }

        /// <summary>
        /// Request options of GetProjectRolesOfMember: /v3/projects/{projectId}/members/{userId}/permissions
        /// </summary>
        private RequestOptions GetProjectRolesOfMemberRequestOptions(int projectId, int userId, int operationIndex)
        {
            // A read with no body, so the array is empty. Only the two path values are added after
            // this.
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "ProjectApi.GetProjectRolesOfMember", operationIndex);
            // Fills {projectId}. Swapping the two keys would put the user id in the project
            // position of the route.
            localVarRequestOptions.PathParameters.Add("projectId", ClientUtils.ParameterToString(projectId)); // path parameter
            // Fills {userId}. For example, projectId 5 and userId 9 yield a request to
            // /v3/projects/5/members/9/permissions.
            localVarRequestOptions.PathParameters.Add("userId", ClientUtils.ParameterToString(userId)); // path parameter
            // Returns options with exactly two path values and no query or body.
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetProjects
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectReference> GetProjects(int operationIndex = 0)
        {
            // Lists projects as ProjectReference entries. This operation takes no filtering or
            // paging arguments; SearchProjects is the filtered variant.
            return GetProjectsWithHttpInfo(operationIndex).Data;
        }

        /// <summary>
        /// GetProjects
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectReference>> GetProjectsWithHttpInfo(int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectReference>>("/v3/projects", GetProjectsRequestOptions(operationIndex), this.Configuration);
            // A GET on /v3/projects with no path, query or body values. The whole list is whatever
            // the single response returns.
            return Checked("GetProjects", localVarResponse);
        }

        /// <summary>
        /// GetProjects
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectReference>> GetProjectsAsync(int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // Returns the Data list of the async response, awaited without resuming on the
            // caller's context.
            return (await GetProjectsWithHttpInfoAsync(operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetProjects
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectReference>>> GetProjectsWithHttpInfoAsync(int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectReference>>("/v3/projects", GetProjectsRequestOptions(operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // Same bare route and builder as the synchronous GetProjects. The token reaches
            // GetAsync only.
            return Checked("GetProjects", localVarResponse);
        }

        /// <summary>
        /// Request options of GetProjects: /v3/projects
        /// </summary>
        private RequestOptions GetProjectsRequestOptions(int operationIndex)
        {
            // Only the empty array, the operation name and the index go in. The options carry no
            // path, query or body values.
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "ProjectApi.GetProjects", operationIndex);
            // Returned as is, because nothing further needs to be attached for this route.
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetTopLevelWikiPages
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiOutlineSearchResult GetTopLevelWikiPages(int projectId, int operationIndex = 0)
        {
            // Returns the WikiOutlineSearchResult for one project. The method takes only the
            // project id, with no paging arguments.
            return GetTopLevelWikiPagesWithHttpInfo(projectId, operationIndex).Data;
        }

        /// <summary>
        /// GetTopLevelWikiPages
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiOutlineSearchResult> GetTopLevelWikiPagesWithHttpInfo(int projectId, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiOutlineSearchResult>("/v3/projects/{projectId}/wikipages", GetTopLevelWikiPagesRequestOptions(projectId, operationIndex), this.Configuration);
            // A GET on /v3/projects/{projectId}/wikipages. The single path value comes from
            // GetTopLevelWikiPagesRequestOptions.
            return Checked("GetTopLevelWikiPages", localVarResponse);
        }

        /// <summary>
        /// GetTopLevelWikiPages
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiOutlineSearchResult> GetTopLevelWikiPagesAsync(int projectId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // The async counterpart. It awaits the WithHttpInfo variant and keeps only Data.
            return (await GetTopLevelWikiPagesWithHttpInfoAsync(projectId, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetTopLevelWikiPages
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiOutlineSearchResult>> GetTopLevelWikiPagesWithHttpInfoAsync(int projectId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiOutlineSearchResult>("/v3/projects/{projectId}/wikipages", GetTopLevelWikiPagesRequestOptions(projectId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // Shares the builder with the synchronous call, so both variants fill the same
            // {projectId} placeholder.
            return Checked("GetTopLevelWikiPages", localVarResponse);
        }

        /// <summary>
        /// Request options of GetTopLevelWikiPages: /v3/projects/{projectId}/wikipages
        /// </summary>
        private RequestOptions GetTopLevelWikiPagesRequestOptions(int projectId, int operationIndex)
        {
            // A bodyless read, hence the empty array.
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "ProjectApi.GetTopLevelWikiPages", operationIndex);
            // Supplies the only placeholder in the wikipages route.
            localVarRequestOptions.PathParameters.Add("projectId", ClientUtils.ParameterToString(projectId)); // path parameter
            // Returns options with one path value and nothing else.
            return localVarRequestOptions;
        }

        /// <summary>
        /// GetTrackers
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerReference> GetTrackers(int projectId, int operationIndex = 0)
        {
            // Lists the trackers of a project as TrackerReference entries and returns the list
            // without the ApiResponse wrapper.
            return GetTrackersWithHttpInfo(projectId, operationIndex).Data;
        }

        /// <summary>
        /// GetTrackers
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerReference>> GetTrackersWithHttpInfo(int projectId, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Get<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerReference>>("/v3/projects/{projectId}/trackers", GetTrackersRequestOptions(projectId, operationIndex), this.Configuration);
            // Uses the same route string as CreateTracker, but with GET, which reads the list
            // instead of creating a tracker. A change to this route string would have to be made
            // in both operations if they are to stay aligned.
            return Checked("GetTrackers", localVarResponse);
        }

        /// <summary>
        /// GetTrackers
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerReference>> GetTrackersAsync(int projectId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // Awaits the async WithHttpInfo variant and returns its Data list.
            return (await GetTrackersWithHttpInfoAsync(projectId, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GetTrackers
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerReference>>> GetTrackersWithHttpInfoAsync(int projectId, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.GetAsync<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerReference>>("/v3/projects/{projectId}/trackers", GetTrackersRequestOptions(projectId, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // Same builder and route as the synchronous GetTrackers. The token is passed only to
            // GetAsync.
            return Checked("GetTrackers", localVarResponse);
        }

        /// <summary>
        /// Request options of GetTrackers: /v3/projects/{projectId}/trackers
        /// </summary>
        private RequestOptions GetTrackersRequestOptions(int projectId, int operationIndex)
        {
            // No body is sent, so the array is empty, unlike the CreateTracker builder that shares
            // this route.
            var localVarRequestOptions = NewRequestOptions(new string[] {  }, "ProjectApi.GetTrackers", operationIndex);
            // Fills the {projectId} placeholder, for example projectId 3 giving
            // /v3/projects/3/trackers.
            localVarRequestOptions.PathParameters.Add("projectId", ClientUtils.ParameterToString(projectId)); // path parameter
            // Returns options with only the project id set.
            return localVarRequestOptions;
        }

        /// <summary>
        /// SearchAllTrackersInProject
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerSearchResult SearchAllTrackersInProject(int projectId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerFilteringRequest trackerFilteringRequest, int operationIndex = 0)
        {
            // Searches the trackers of one project with a filter object and returns the
            // TrackerSearchResult Data. Both arguments are required.
            return SearchAllTrackersInProjectWithHttpInfo(projectId, trackerFilteringRequest, operationIndex).Data;
        }

        /// <summary>
        /// SearchAllTrackersInProject
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerSearchResult> SearchAllTrackersInProjectWithHttpInfo(int projectId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerFilteringRequest trackerFilteringRequest, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Post<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerSearchResult>("/v3/projects/{projectId}/trackers/search", SearchAllTrackersInProjectRequestOptions(projectId, trackerFilteringRequest, operationIndex), this.Configuration);
            // This search uses POST rather than GET, because the filter travels as a JSON body to
            // /v3/projects/{projectId}/trackers/search. Checked receives the response under the
            // name SearchAllTrackersInProject.
            return Checked("SearchAllTrackersInProject", localVarResponse);
        }

        /// <summary>
        /// SearchAllTrackersInProject
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerSearchResult> SearchAllTrackersInProjectAsync(int projectId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerFilteringRequest trackerFilteringRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // The async counterpart. It keeps only Data from the awaited response.
            return (await SearchAllTrackersInProjectWithHttpInfoAsync(projectId, trackerFilteringRequest, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// SearchAllTrackersInProject
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerSearchResult>> SearchAllTrackersInProjectWithHttpInfoAsync(int projectId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerFilteringRequest trackerFilteringRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PostAsync<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerSearchResult>("/v3/projects/{projectId}/trackers/search", SearchAllTrackersInProjectRequestOptions(projectId, trackerFilteringRequest, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // Uses the same builder as the synchronous search, so the Require check and the body
            // assignment apply in both variants.
            return Checked("SearchAllTrackersInProject", localVarResponse);
        }

        /// <summary>
        /// Request options of SearchAllTrackersInProject: /v3/projects/{projectId}/trackers/search
        /// </summary>
        private RequestOptions SearchAllTrackersInProjectRequestOptions(int projectId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerFilteringRequest trackerFilteringRequest, int operationIndex)
        {
            // Checks the filter before any options are built, in line with the other body-sending
            // builders in this file.
            Require(trackerFilteringRequest, "trackerFilteringRequest", "ProjectApi->SearchAllTrackersInProject");
            // The application/json entry matches that this operation attaches a body.
            var localVarRequestOptions = NewRequestOptions(new string[] { "application/json" }, "ProjectApi.SearchAllTrackersInProject", operationIndex);
            // The project id goes in the path, while the filter goes in the body. The request has
            // no query values.
            localVarRequestOptions.PathParameters.Add("projectId", ClientUtils.ParameterToString(projectId)); // path parameter
            // The TrackerFilteringRequest model is sent as the request body.
            localVarRequestOptions.Data = trackerFilteringRequest;
            // Returns options with one path value and the filter body.
            return localVarRequestOptions;
        }

        /// <summary>
        /// SearchProjects
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectSearchResult SearchProjects(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectFilteringRequest projectFilteringRequest, int operationIndex = 0)
        {
            // Searches across projects with a ProjectFilteringRequest and returns the
            // ProjectSearchResult Data. Unlike the tracker search, it takes no project id.
            return SearchProjectsWithHttpInfo(projectFilteringRequest, operationIndex).Data;
        }

        /// <summary>
        /// SearchProjects
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectSearchResult> SearchProjectsWithHttpInfo(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectFilteringRequest projectFilteringRequest, int operationIndex = 0)
        {
            // make the HTTP request
            var localVarResponse = this.Client.Post<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectSearchResult>("/v3/projects/search", SearchProjectsRequestOptions(projectFilteringRequest, operationIndex), this.Configuration);
            // A POST to /v3/projects/search that carries the filter as its body. The route has no
            // placeholder, so no path values are set.
            return Checked("SearchProjects", localVarResponse);
        }

        /// <summary>
        /// SearchProjects
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectSearchResult> SearchProjectsAsync(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectFilteringRequest projectFilteringRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // Awaits the async WithHttpInfo variant without resuming on the captured context and
            // returns only Data.
            return (await SearchProjectsWithHttpInfoAsync(projectFilteringRequest, operationIndex, cancellationToken).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// SearchProjects
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        public async System.Threading.Tasks.Task<AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectSearchResult>> SearchProjectsWithHttpInfoAsync(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectFilteringRequest projectFilteringRequest, int operationIndex = 0, System.Threading.CancellationToken cancellationToken = default)
        {
            // make the HTTP request
            var localVarResponse = await this.AsynchronousClient.PostAsync<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectSearchResult>("/v3/projects/search", SearchProjectsRequestOptions(projectFilteringRequest, operationIndex), this.Configuration, cancellationToken).ConfigureAwait(false);
            // Same builder and route as the synchronous SearchProjects. The token is handed only
            // to PostAsync.
            return Checked("SearchProjects", localVarResponse);
        }

        /// <summary>
        /// Request options of SearchProjects: /v3/projects/search
        /// </summary>
        private RequestOptions SearchProjectsRequestOptions(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectFilteringRequest projectFilteringRequest, int operationIndex)
        {
            // Checks the filter before anything else, so neither variant reaches the network call
            // without passing it.
            Require(projectFilteringRequest, "projectFilteringRequest", "ProjectApi->SearchProjects");
            // A body operation, hence the application/json entry. The route has neither a path nor
            // a query part to fill.
            var localVarRequestOptions = NewRequestOptions(new string[] { "application/json" }, "ProjectApi.SearchProjects", operationIndex);
            // The ProjectFilteringRequest is the entire payload of the search.
            localVarRequestOptions.Data = projectFilteringRequest;
            // Returns options that hold only the body, the operation name and the index.
            return localVarRequestOptions;
        }
    }
}

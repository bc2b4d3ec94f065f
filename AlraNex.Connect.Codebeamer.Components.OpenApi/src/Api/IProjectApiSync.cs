using System;


using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Api
{
    /// <summary>
    /// Represents a collection of synchronous functions to interact with the API
    /// </summary>
    public interface IProjectApiSync : MelteBex.Components.Codebeamer.OpenApi.Client.IApiAccessor
    {
        /// <summary>
        /// Create a new tracker with basic settings, such as roles, permissions, statuses, transitions, fields, automation triggers and actions
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">ID of the parent project</param>
        /// <param name="tracker"></param>
        /// <param name="templateId">ID of the tracker template to add the tracker from. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>Tracker</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Tracker CreateTracker(int projectId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Tracker tracker, int? templateId = default, int operationIndex = 0);

        /// <summary>
        /// Create a new tracker with basic settings, such as roles, permissions, statuses, transitions, fields, automation triggers and actions
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">ID of the parent project</param>
        /// <param name="tracker"></param>
        /// <param name="templateId">ID of the tracker template to add the tracker from. (optional)</param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of Tracker</returns>
        ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Tracker> CreateTrackerWithHttpInfo(int projectId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Tracker tracker, int? templateId = default, int operationIndex = 0);
        /// <summary>
        /// Deploy Project Configuration.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="deployProject"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>Project</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Project DeployConfiguration(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.DeployProject deployProject, int operationIndex = 0);

        /// <summary>
        /// Deploy Project Configuration.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="deployProject"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of Project</returns>
        ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Project> DeployConfigurationWithHttpInfo(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.DeployProject deployProject, int operationIndex = 0);
        /// <summary>
        /// Get the members of a project including the roles.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="page"></param>
        /// <param name="pageSize"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>MemberReferenceSearchResult</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Model.MemberReferenceSearchResult GetMembersOfProject(int projectId, int? page = default, int? pageSize = default, int operationIndex = 0);

        /// <summary>
        /// Get the members of a project including the roles.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="page"></param>
        /// <param name="pageSize"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of MemberReferenceSearchResult</returns>
        ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.MemberReferenceSearchResult> GetMembersOfProjectWithHttpInfo(int projectId, int? page = default, int? pageSize = default, int operationIndex = 0);
        /// <summary>
        /// Get details of a project by id.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>Project</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Project GetProjectById(int projectId, int operationIndex = 0);

        /// <summary>
        /// Get details of a project by id.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of Project</returns>
        ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.Project> GetProjectByIdWithHttpInfo(int projectId, int operationIndex = 0);
        /// <summary>
        /// Get the list of project roles in the project that the member (user only) belongs.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="userId"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ProjectMemberPermissions</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectMemberPermissions GetProjectRolesOfMember(int projectId, int userId, int operationIndex = 0);

        /// <summary>
        /// Get the list of project roles in the project that the member (user only) belongs.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="userId"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of ProjectMemberPermissions</returns>
        ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectMemberPermissions> GetProjectRolesOfMemberWithHttpInfo(int projectId, int userId, int operationIndex = 0);
        /// <summary>
        /// Get the available projects that the current user can view.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>List&lt;ProjectReference&gt;</returns>
        System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectReference> GetProjects(int operationIndex = 0);

        /// <summary>
        /// Get the available projects that the current user can view.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of List&lt;ProjectReference&gt;</returns>
        ApiResponse<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectReference>> GetProjectsWithHttpInfo(int operationIndex = 0);
        /// <summary>
        /// Get the list of top level Wiki pages of a project.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>WikiOutlineSearchResult</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiOutlineSearchResult GetTopLevelWikiPages(int projectId, int operationIndex = 0);

        /// <summary>
        /// Get the list of top level Wiki pages of a project.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of WikiOutlineSearchResult</returns>
        ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.WikiOutlineSearchResult> GetTopLevelWikiPagesWithHttpInfo(int projectId, int operationIndex = 0);
        /// <summary>
        /// Get the list of trackers in a project.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>List&lt;TrackerReference&gt;</returns>
        System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerReference> GetTrackers(int projectId, int operationIndex = 0);

        /// <summary>
        /// Get the list of trackers in a project.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of List&lt;TrackerReference&gt;</returns>
        ApiResponse<System.Collections.Generic.List<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerReference>> GetTrackersWithHttpInfo(int projectId, int operationIndex = 0);
        /// <summary>
        /// Search all trackers in a project.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="trackerFilteringRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>TrackerSearchResult</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerSearchResult SearchAllTrackersInProject(int projectId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerFilteringRequest trackerFilteringRequest, int operationIndex = 0);

        /// <summary>
        /// Search all trackers in a project.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="trackerFilteringRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of TrackerSearchResult</returns>
        ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerSearchResult> SearchAllTrackersInProjectWithHttpInfo(int projectId, AlraNex.Connect.Codebeamer.Components.OpenApi.Model.TrackerFilteringRequest trackerFilteringRequest, int operationIndex = 0);
        /// <summary>
        /// Search projects.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectFilteringRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ProjectSearchResult</returns>
        AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectSearchResult SearchProjects(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectFilteringRequest projectFilteringRequest, int operationIndex = 0);

        /// <summary>
        /// Search projects.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Codebeamer.Components.OpenApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectFilteringRequest"></param>
        /// <param name="operationIndex">Index associated with the operation.</param>
        /// <returns>ApiResponse of ProjectSearchResult</returns>
        ApiResponse<AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectSearchResult> SearchProjectsWithHttpInfo(AlraNex.Connect.Codebeamer.Components.OpenApi.Model.ProjectFilteringRequest projectFilteringRequest, int operationIndex = 0);
    }
}

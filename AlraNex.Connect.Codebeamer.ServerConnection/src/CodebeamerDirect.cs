using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Api;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client.Model;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RestClient;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.Credentials;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.Authentication.Contracts;
using AlraNex.Connect.Contract;
using Newtonsoft.Json;

namespace AlraNex.Connect.Codebeamer.ServerConnection
{
    public class CodebeamerDirect : DirectServerConnection<CodebeamerOpenApiConnector, int>
    {
        /// <summary>
        /// The connector and the base class share the same authentication provider.
        /// </summary>
        public CodebeamerDirect(CodebeamerApiSetting connectionInfo, IAuthenticationProvider authProvider)
            : base(new CodebeamerOpenApiConnector(connectionInfo, authProvider), authProvider)
        {

        }

        public string ServerUrl
        {
            get
            {
                // Returns an empty string when the provider has no API URL, so callers never
                // receive null.
                return _authProvider.ApiUrl ?? string.Empty;
            }
        }

        /// <summary>
        /// Returns a list of projects together with their corresponding ids.
        /// </summary>
        /// <returns>List of projects</returns>
        public async Task<List<ProjectInfo>> GetProjectsAsync(int? streamId)
        {
            List<ProjectInfo> result = new List<ProjectInfo>();
            var openApiConfiguration = await _authProvider.GetOpenApiConfigurationAsync();
            // With a stream the projects come from the REST client, which also supplies the
            // working set id; without one the OpenAPI project list is used and WorkingSetId stays
            // null.
            if (streamId.HasValue)
            {
                CodebeamerRestApiClient codebeamerRestApiClient = new CodebeamerRestApiClient(_authProvider);
                var projects = await codebeamerRestApiClient.GetProjectsByStreamAsync(streamId.Value);
                foreach (var project in projects)
                {
                    ProjectInfo projectInfo = new ProjectInfo() { Id = project.Id, Name = project.Name, WorkingSetId = project.WorkingSetId };
                    result.Add(projectInfo);
                }
            }
            else
            {
                IProjectApi projectApi = new ProjectApi(openApiConfiguration);
                // The 0 is passed through to the OpenAPI call as its second argument.
                var projects = await projectApi.GetProjectsAsync(0);
                foreach (ProjectReference project in projects)
                {
                    ProjectInfo projectInfo = new ProjectInfo() { Id = project.Id, Name = project.Name };
                    result.Add(projectInfo);
                }
            }

            return result;
        }

        public async Task<List<StreamItem>> GetStreamsAsync()
        {
            List<StreamItem> result = new List<StreamItem>();
            var openApiConfiguration = await _authProvider.GetOpenApiConfigurationAsync();
            CodebeamerRestApiClient codebeamerRestApiClient = new CodebeamerRestApiClient(_authProvider);
            var streams = await codebeamerRestApiClient.GetStreamsAsync();
            return streams.ToList();
        }


        /// <summary>
        /// Returns a list of trackers which is owned by the project identified by projectId
        /// </summary>
        /// <param name="projectId">Id of project where the trackers belong to</param>
        /// <returns>List of trackers</returns>
        public async Task<List<TrackerInfo>> GetTrackersAsync(int projectId)
        {
            List<TrackerInfo> result = new List<TrackerInfo>();
            var openApiConfiguration = await _authProvider.GetOpenApiConfigurationAsync();
            IProjectApi projectApi = new ProjectApi(openApiConfiguration);
            // The 0 is passed through to the OpenAPI call as its second argument, as in
            // GetProjectsAsync.
            var trackers = await projectApi.GetTrackersAsync(projectId, 0);
            foreach (TrackerReference tracker in trackers)
            {
                // The tracker type is stored as its string form so TrackerInfo carries no OpenAPI
                // model type.
                TrackerInfo trackerInfo = new TrackerInfo() { Id = tracker.Id, Name = tracker.Name, Type = tracker.Type.ToString() };
                result.Add(trackerInfo);

            }
            return result;
        }

        /// <summary>
        /// Returns the tracker tree for the project, scoped to the working set when one is given;
        /// flattenTree is passed on to the REST client.
        /// </summary>
        public async Task<TrackerTreeItem[]> GetTrackerTreeAsync(int projectId, int? workingSetId, bool flattenTree)
        {
            var openApiConfiguration = await _authProvider.GetOpenApiConfigurationAsync();
            CodebeamerRestApiClient codebeamerRestApiClient = new CodebeamerRestApiClient(_authProvider);
            var trackers = await codebeamerRestApiClient.GetTrackerTreeByProjectAndWorkingSetIdAsync(projectId, workingSetId, flattenTree);
            return trackers;
        }

        /// <summary>
        /// Returns the field definitions of the given tracker serialized as JSON
        /// </summary>
        /// <param name="trackerInfo">Tracker to get the field definitions from</param>
        /// <returns>Field definitions as JSON string</returns>
        public async Task<string> GetFieldDefinitionAsync(ITrackerInfo trackerInfo)
        {
            var openApiConfiguration = await _authProvider.GetOpenApiConfigurationAsync();
            ITrackerApi trackerApi = new TrackerApi(openApiConfiguration);
            // The schema is serialized unchanged, so the JSON layout is whatever the OpenAPI model
            // produces; GetDuplicatesByName reads this string back as a list of fields.
            var fields = await trackerApi.GetTrackerSchemaAsync(trackerInfo.Id, 0);
            string fieldsAsString = Newtonsoft.Json.JsonConvert.SerializeObject(fields);
            return fieldsAsString;
        }

        /// <summary>
        /// Returns the baselines of the selected tracker
        /// </summary>
        /// <param name="selectedTracker">Tracker to get baselines from</param>
        /// <returns>List of baselines</returns>
        public async Task<List<CodebeamerBaseline>> GetBaselinesByTrackerAsync(ITrackerInfo? selectedTracker)
        {
            // A missing tracker yields an empty list rather than an exception, so callers can pass
            // the current selection directly.
            if (selectedTracker == null)
            {
                return new List<CodebeamerBaseline>();
            }
            var baselines = await _apiConnector.GetBaselinesByTrackerIdAsync(selectedTracker.Id);
            return baselines;
        }

        /// <summary>
        /// The item types of the connector's tracker, with the fields of its schema.
        /// </summary>
        protected override Task<IReadOnlyDictionary<string, IItemType<int>>> GetServerItemTypesAsync()
        {
            return _apiConnector.GetItemTypesAsync(CancellationToken.None);
        }

        public override string GetExternalItemUrl(string projectId, int externalId)
        {
            // The web URL is used as the prefix without adding a separator, so it must already end
            // with a slash; projectId does not appear in the link.
            return $"{_apiConnector.AuthenticationProvider.WebUrl}issue/{externalId}";
        }
    }

    /// <summary>
    /// This class is used as wrapper object for codebeamer projects which should be displayed in the gui. The external ids from codebeamer
    /// are mapped to the ids of this class. This has to be done since we cannot mofify the name and version properties. 
    /// </summary>
    [Serializable]
    [DebuggerDisplay("Id: {Id}, Name: {Name}")]
    public class ProjectInfo
    {
        /// <summary>
        /// Text properties start empty so a project built from partial data never holds null
        /// strings.
        /// </summary>
        public ProjectInfo()
        {
            URI = "";
            Version = "";
            Name = "";
            Description = "";
        }

        public int Id { get; set; }
        public string URI { get; set; }
        public string Version { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool Closed { get; set; }
        public bool Deleted { get; set; }
        public int? WorkingSetId { get; set; }
    }

    /// <summary>
    /// This class is used as wrapper object for codebeamer tracker which should be displayed in the gui. The external ids from codebeamer
    /// are mapped to the ids of this class. This has to be done since we cannot mofify the name and version properties. 
    /// </summary>
    [Serializable]
    [DebuggerDisplay("Id: {Id}, Name: {Name}")]
    public class TrackerInfo : ITrackerInfo
    {
        /// <summary>
        /// Only URI and Version get defaults here; Name and Type stay null until they are set.
        /// </summary>
        public TrackerInfo()
        {
            URI = "";
            Version = "";
        }

        public int Id { get; set; }
        public string URI { get; set; }
        public string Version { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string? FieldDefinitionString { get; set; }

    }

    public static class TrackerInfoExtensions
    {
        public static List<IGrouping<string, AbstractField>> GetDuplicatesByName(this ITrackerInfo fieldInfo)
        {
            // Null or empty field definitions mean there is nothing to compare, so an empty list
            // is returned instead of trying to parse.
            if (string.IsNullOrEmpty(fieldInfo.FieldDefinitionString))
            {
                return new List<IGrouping<string, AbstractField>>();
            }
            // The JSON is expected to be a list of fields, as written by GetFieldDefinitionAsync;
            // a string that is not such a list throws here or yields null.
            List<AbstractField> abstractFields = JsonConvert.DeserializeObject<List<AbstractField>>(fieldInfo.FieldDefinitionString);
            // Groups by exact field name and keeps only names used more than once, so a tracker
            // with fields "Status", "Status" and "Owner" returns one group "Status" holding two
            // fields.
            var duplicateFields = abstractFields.GroupBy(x => x.Name).Where(g => g.Count() > 1).Select(y => y).ToList();
            return duplicateFields;
        }
    }
}

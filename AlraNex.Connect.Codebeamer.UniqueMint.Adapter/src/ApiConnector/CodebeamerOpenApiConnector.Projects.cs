/*
 * Reads Codebeamer projects, trackers, item types and choice fields through the OpenAPI client,
 * and resolves external element ids to Codebeamer item ids. Each server-fetching method first gets
 * an OpenAPI configuration or client from the authentication provider and wraps the remote call in
 * ApiCall.ExecuteAsync. Item types are loaded into the shared _itemTypesById and _itemTypesByName
 * dictionaries, which GetItemTypesAsync and GetCodebeamerItemByIdAsync both read. GetCbIdAsync
 * checks the reader-data mappings and an existence cache before asking the server, and records
 * guid lookups that succeed back into the reader data.
 */
using System.Collections.Immutable;

using AlraNex.Connect.Codebeamer.Components.OpenApi;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Api;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client.RestClient;
using AlraNex.Connect.Codebeamer.Components.OpenApi.Model;
using AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector.Models;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.Authentication;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector {

    public partial class CodebeamerOpenApiConnector : CodebeamerApiConnector {

        /// <summary>
        /// Copies only Id and Name from each project reference the server returns, keeping the
        /// server's order.
        /// </summary>
        public override async Task<IProject<int>[]> GetProjectsAsync(CancellationToken cancellationToken) {
            var openApiConfiguration = await this._authenticationProvider.GetOpenApiConfigurationAsync();
            var api = new ProjectApi(openApiConfiguration);
            var values = new List<IProject<int>>();
            var projectReferences = await ApiCall.ExecuteAsync(() => api.GetProjectsAsync());
            foreach (var projectReference in projectReferences) {
                var project = new Project<int> {
                    Id = projectReference.Id,
                    Name = projectReference.Name
                };
                values.Add(project);
            }

            return values.ToArray();
        }

        public override async Task<IProjectComponent<int>[]> GetProjectComponentsAsync(int projectId, CancellationToken cancellationToken) {
            var openApiConfiguration = await this._authenticationProvider.GetOpenApiConfigurationAsync();
            var api = new ProjectApi(openApiConfiguration);
            var values = new List<IProjectComponent<int>>();
            // Each tracker of the project becomes one component, and Type holds the text of the
            // tracker type's ToString.
            var trackerReferences = await ApiCall.ExecuteAsync(async () => await api.GetTrackersAsync(projectId));
            foreach (var trackerReference in trackerReferences) {
                var projectComponent = new ProjectComponent<int> {
                    Id = trackerReference.Id,
                    Name = trackerReference.Name,
                    Type = trackerReference.Type.ToString()
                };
                values.Add(projectComponent);
            }

            return values.ToArray();
        }

        public override async Task<IReadOnlyDictionary<string, IItemType<int>>> GetItemTypesAsync(CancellationToken cancellationToken) {
            // Types are loaded from RootId only while the by-id map is empty, so later calls
            // return the already filled by-name map without a server call.
            if (this._itemTypesById.Count == 0) {
                await this.LoadTypesAsync(this.RootId);
            }

            return this._itemTypesByName;
        }

        public async Task<IReadOnlyDictionary<string, HashSet<string>>> GetChoiceValuesAsync() {
            var abstractField = await this.LoadAbstractFieldsByTrackerIdAsync(this.RootId);
            // Maps each choice field's name to the set of its option names, so repeated option
            // names collapse into one entry; two fields with the same name would make ToDictionary
            // throw.
            return abstractField.OfType<OptionChoiceField>().ToDictionary(choiceField => choiceField.Name, choiceField => choiceField.Options.Select(choiceOption => choiceOption.Name).ToHashSet());
        }

        /// <summary>
        /// Returns null after logging an error when the tracker is not found or its type name is
        /// not among the loaded types.
        /// </summary>
        public async Task<CodebeamerTracker?> GetCodebeamerItemByIdAsync(int itemId) {
            var tracker = await this.LoadTrackerById(itemId);

            if (tracker == null) {
                _logger.Error("Tracker with id " + itemId + " not found!");
                return null;
            }

            // Types are loaded for this tracker on every call, before the type lookup below
            // depends on them.
            await this.LoadTypesAsync(itemId).ConfigureAwait(false);
            var masterTrackerId = await this.GetBranchedFromTrackerAsync(itemId);

            if (!this._itemTypesByName.TryGetValue(tracker.Type.Name, out var itemType)) {
                _logger.Error("Tracker type " + tracker.Type.Name + " does not exit!");
                return null;
            }

            var codebeamerTracker = new CodebeamerTracker(tracker, masterTrackerId, this._rootEaGuid, this._baseUri, itemType);

            return codebeamerTracker;
        }

        /// <summary>
        /// Returns the item id and any project names from the lookup, or (-1, empty) when the id
        /// cannot be resolved.
        /// </summary>
        private async Task<(int itemId, IEnumerable<string> projects)> GetCbIdAsync(string eaId, IReaderData<int> readerData) {
            if (int.TryParse(eaId, out var intEaId)) {
                // eaId is already a Codebeamer item id
                if (readerData.ExternalToInternalIds.ContainsKey(intEaId)) {
                    return (intEaId, Array.Empty<string>());
                }

                // A numeric id that the reader data does not know is checked on the server once,
                // and the yes or no result is cached.
                if (!this._cbIdExistsCache.TryGetValue(intEaId, out var value)) {
                    var api = new CodebeamerRestApiClient(this._authenticationProvider, 100000, 50);
                    value = await ApiCall.ExecuteAsync(() => api.TrackerItemExistsAsync(intEaId));
                    // Add returns a new dictionary, so the field is reassigned to keep the result.
                    this._cbIdExistsCache = this._cbIdExistsCache.Add(intEaId, value);
                }

                // For example, "42" for an existing item yields (42, empty), and for a missing
                // item yields (-1, empty).
                return value ? (intEaId, Array.Empty<string>()) : (-1, Array.Empty<string>());
            }

            var projects = Array.Empty<string>();

            if (readerData.InternalToExternalIds.TryGetValue(eaId, out var itemId)) {
                return (itemId, projects);
            }

            string? eaGuid = null;
            string? projectIdString = null;
            string? trackerIdString = null;
            if (!ReferenceTargetExternalGuid.TryParse(eaId, out eaGuid, out projectIdString, out trackerIdString)) {
                _logger.Warn("GetCbIdAsync(" + eaId + ") - cannot parse eaId");
                return (-1, Array.Empty<string>());
            }

            // A bare guid with no project or tracker part is searched from the current project,
            // which may also report project names.
            if (string.IsNullOrEmpty(projectIdString) && string.IsNullOrEmpty(trackerIdString)) {
                var (knownItemId, knownProjects) = await this.FindTargetItemIdAsync(this._currentProjectId, eaGuid).ConfigureAwait(false);
                itemId = knownItemId;
                projects = knownProjects.ToArray();
            }
            else {
                // Case: eaId references a guid inside a given tracker
                if (!int.TryParse(trackerIdString, out var trackerId)) {
                    _logger.Warn($"GetCbIdAsync({eaId}) - cannot parse trackerIdString '{trackerIdString}'");
                    return (-1, Array.Empty<string>());
                }

                itemId = await this.LoadIdForEaGuidAsync(trackerId, eaGuid).ConfigureAwait(false);
            }

            // Only positive ids are recorded, so a failed lookup returning -1 adds no mapping.
            if (itemId > 0) {
                readerData.MapExternalIdToEaGuid(itemId, eaGuid);
            }

            return (itemId, projects);
        }
    }

}

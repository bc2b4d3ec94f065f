/*
 * Wraps an EA database repository that is held as a UniqueMint model. LoadModel opens the database
 * connection, loads the profiles and the model into an intermediate repository, and records the
 * baseline revision. Migrate sets the flag that, together with a loaded model, unlocks the facade.
 * TakeChangesFromAsync merges an external facade's model into the tracker package: it carries
 * EA-specific data and owners across, flags suspected and externally deleted items and new
 * connectors, then calls SaveAsync with saving disabled. SaveAsync diffs the baseline against the
 * current revision through the connection opened at load time, and ConfirmChangesHandler turns the
 * write tasks into the counts kept in Changes. The diagram helpers hash each diagram's content,
 * with volatile tags stripped, and stamp a modified date only on diagrams whose hash changed.
 */
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.Authentication;
using AlraNex.Connect.Common.Connector.Contract.Extension;
using AlraNex.Connect.Common.Mapping;
using AlraNex.Connect.Common.Mapping.Configuration.Extension;
using AlraNex.Connect.Common.Settings;
using MelteBex.DataModels.MyUml.Uml2;
using MelteBex.DataModels.MyUml.Uml2.Classes;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.DataModels.UniqueMint.MetaData.BuiltInQueries;
using MelteBex.DataModels.UniqueMint.MetaData.Facade;
using MelteBex.UniqueMint;
using MelteBex.UniqueMint.Adapter.ReadEaDB;
using MelteBex.UniqueMint.Adapter.ReadEaDB.Configuration;
using MelteBex.UniqueMint.Adapter.ReadEaProfile;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.ModelReaders;
using MelteBex.UniqueMint.Converter.MyUmlAndEa;
using MelteBex.UniqueMint.Extensions;
using MelteBex.UniqueMint.Facade;
using MelteBex.UniqueMint.ModelViews;
using MelteBex.UniqueMint.Raw;
using Nito.AsyncEx;
using NLog;
using System.Data.Common;
using System.Diagnostics;
using System.IO.Hashing;
using IMyDiagram = MelteBex.DataModels.MyUml.DiagramInterchange.IMyDiagram;
using MetaInfo = MelteBex.UniqueMint.Contracts.MetaInfo;

namespace AlraNex.Connect.Common.Connector.Contract
{
    /// <summary>
    /// Provides a standardized wrapper for Enterprise Architect (EA) repositories, enabling consistent migration, loading, and export of UniqueMint models.
    /// </summary>
    /// <remarks>EnterpriseArchitectWrapperBase centralizes access to EA model data and export operations,
    /// abstracting away differences between EA environments and external model sources. Concrete implementations must
    /// define how connection strings and package GUIDs are provided, allowing the base class to coordinate resource
    /// acquisition and UniqueMint facade initialization. The class is suitable for scenarios where multiple tools or
    /// workflows need to interact with EA models through a unified interface, such as automation, migration, or
    /// integration tasks. All exposed methods are designed to be used in sequence: migrate the EA connection, load the
    /// model, and then perform export or synchronization operations using the UniqueMint facade.</remarks>
    /// <typeparam name="TExternalId">The type used to identify external model elements or references in the UniqueMint facade. This type parameter
    /// determines the format of references returned by facade operations.</typeparam>
    public abstract class EnterpriseArchitectWrapperBase<TExternalId> : WrapperBase
    {
        /// <summary>
        /// Message thrown by GetFacade when a model is loaded but Migrate has not been called.
        /// </summary>
        public const string ERRORMESSAGE_MIGRATE = "Run method 'Migrate' before you use Facade property";

        /// <summary>
        /// Set only by Migrate and never reset; GetFacade checks it after confirming that a model
        /// is loaded.
        /// </summary>
        private bool _migrateIsCalled;

        /// <summary>
        /// Name of an info tag. An intermediate object whose meta info has this tag set to the
        /// exact string "true" counts as connected, even without an external type tag.
        /// </summary>
        private readonly string _nonEaApplicationName;
        /// <summary>
        /// Tag name that marks an element as carrying an external identifier. It is compared
        /// ordinally and case-sensitively, and it is also passed to the suspected-link and deletion
        /// helpers.
        /// </summary>
        private readonly string _externalIdTag;
        /// <summary>
        /// Meta info tag that holds an object's external type. A non-empty value makes the object
        /// count as connected, and DetectDanglingReferences copies it onto rebuilt placeholders.
        /// </summary>
        private readonly string _externalTypeMetaTag;
        /// <summary>
        /// Holds the constructor's connection string, which LoadModelAsync resolves into
        /// _connectionInfo.
        /// </summary>
        private readonly string _sourceSchemaName;
        /// <summary>
        /// Filled by LoadModelAsync. SaveAsync reads its provider name, so saving needs a prior
        /// load.
        /// </summary>
        private ConnectionInfo _connectionInfo;
        /// <summary>
        /// If any of the three flags is true, LoadModelAsync adds the MDG technology profile.
        /// TakeChangesFromAsync runs the matching suspected-link or deletion step only when that
        /// step's flag is set.
        /// </summary>
        private bool _useSuspectedFlagOnConnectors;
        private bool _useDeletedFlagOnConnectors;
        private bool _useDeletedFlagOnItems;

        public EnterpriseArchitectWrapperBase(string connectionString, string trackerPackageGuid, string nonEaApplicationName, string externalTypeMetaTag, string externalIdTag, IFlagSetting flagSetting, IExtendedProgressBarScope progressBarScope, CancellationToken cancellationToken)
            : base(trackerPackageGuid, progressBarScope, cancellationToken)
        {
            // The connection string is only stored here; nothing is opened until LoadModelAsync
            // runs.
            _sourceSchemaName = connectionString;
            _nonEaApplicationName = nonEaApplicationName;
            _externalTypeMetaTag = externalTypeMetaTag;
            _externalIdTag = externalIdTag;
            // A missing flag setting turns all three features on.
            _useSuspectedFlagOnConnectors = flagSetting?.UseSuspectedFlagOnConnectors ?? true;
            _useDeletedFlagOnConnectors = flagSetting?.UseDeletedFlagOnConnectors ?? true;
            _useDeletedFlagOnItems = flagSetting?.UseDeletedFlagOnItems ?? true;
        }

        private bool CheckPackageNeedsToBeConnected(IReadOnlyIntermediateObject element)
        {
            return element.Tags.Any(IsExternalId);
        }

        /// <summary>
        /// An object is connected when its meta info carries a non-empty external type, or when the
        /// application-name info tag is exactly "true". ClearSourcePackageNamespace and
        /// DetectDanglingReferences use this test to choose which objects get EA-side treatment.
        /// </summary>
        private bool CheckIntermediateObjectNeedsToBeConnected(IReadOnlyMetaInfo metaInfo)
        {
            return CheckMetaTypeIsConnected(metaInfo)
                   || metaInfo.GetInfoTag(_nonEaApplicationName) == "true";
        }

        private string GetMetaInfoTag(IReadOnlyMetaInfo metaInfo)
        {
            return metaInfo.GetInfoTag(_externalTypeMetaTag);
        }

        /// <summary>
        /// Empty and missing external type tags both count as not connected. ConfirmChangesHandler
        /// uses this test to pick out connector extension table tasks.
        /// </summary>
        private bool CheckMetaTypeIsConnected(IReadOnlyMetaInfo metaInfo)
        {
            return !string.IsNullOrEmpty(GetMetaInfoTag(metaInfo));
        }

        /// <summary>
        /// Stamps an external type onto meta info. DetectDanglingReferences uses it so that a
        /// rebuilt placeholder keeps the type read from the external object.
        /// </summary>
        private MetaInfo AddExternalTypeTag(MetaInfo metaInfoTask, string type) => metaInfoTask.WithMetaTag(_externalTypeMetaTag, type);

        /// <summary>
        /// Gets the facade of the EnterpriseArchitectWrapper.
        /// Note: The EnterpriseArchitectWrapper have to be migrated and the Model have to be loaded before you can use the facade.
        /// </summary>
        /// <exception cref="AlraNex.Connect.Common.Connector.Contract.NotInitializedException"></exception>
        protected override IUniqueMintFacade GetFacade()
        {
            // The model check comes first, so a wrapper that was neither loaded nor migrated
            // reports the load error. LoadModel and Migrate may run in either order, but both must
            // have run before the facade is returned.
            if (_modelView == null)
            {
                throw new NotInitializedException(ERRORMESSAGE_LOADMODEL);
            }

            if (_migrateIsCalled)
            {
                return base.GetFacade();
            }
            else
            {
                throw new NotInitializedException(ERRORMESSAGE_MIGRATE);
            }
        }

        /// <summary>
        /// Marks the loaded EA model as migrated to the external wrapper's identities; derived wrappers rewrite identifiers first
        /// and then call this. The facade is usable only afterwards.
        /// </summary>
        public virtual void Migrate(IExternalWrapper<TExternalId> externalWrapper)
        {
            // The argument is not used here; setting the flag is the base method's only effect.
            _migrateIsCalled = true;
        }

        public void LoadModel()
        {
            // Runs the asynchronous load on a single-threaded context and blocks until it
            // finishes, so exceptions from the load surface to the caller here.
            AsyncContext.Run(() => LoadModelAsync());
        }

        public async Task LoadModelAsync()
        {
            _logger.Info("LoadModelAsync() - loading EA model to UM.");
            try
            {
                var options = new ReadOptions();
                // Cancellation of the wrapper's token surfaces as OperationCanceledException,
                // which the catch below rethrows without writing an error log entry.
                options.CancellationToken = _cancellationToken;
                options.ThrowOnProgressIfCancellationRequested = true;
                using (var progressScope = _connectorProgress.CreateScope("Load model"))
                {
                    // Progress values are narrowed from long to int for the progress bar.
                    void OnReadProgress(long current, long total) => progressScope.SetProgress((int)current, (int)total);

                    // The handler is detached in the finally block, so the options object keeps no
                    // reference to this scope once the scope is disposed.
                    options.OnReadProgress += OnReadProgress;
                    try
                    {
                        // The resolved connection info and the opened connection are kept in
                        // fields because SaveAsync later writes back through the same connection
                        // and provider.
                        _connectionInfo = EaDbConnectionProvider.ResolveConnectionString(null, _sourceSchemaName, false);
                        _repositorySourceConnection = await EaDbConnectionProvider.OpenNewDbConnectionAsync(_connectionInfo).ConfigureAwait(false);

                        using (var source = EaDbReaderFactory.UmlModel(_connectionInfo.ProviderName, _repositorySourceConnection))
                        {
                            // All profiles, the EA internal ones plus the optional MDG technology,
                            // go into the repository's profile store before the model itself is
                            // read.
                            var profileReader = new EaProfileReader(Repository.UmlProfileStore);
                            await profileReader.AddEAInternalProfilesAsync(source).ConfigureAwait(false);
                            // The embedded MDG technology text is added only when at least one
                            // flag feature is enabled. With all three off, only the EA internal
                            // profiles are loaded.
                            if (_useSuspectedFlagOnConnectors || _useDeletedFlagOnConnectors || _useDeletedFlagOnItems)
                            {
                                var mdgXml = await ResourceUtility.GetMdgTextAsync().ConfigureAwait(false);
                                profileReader.AddMdgTechnology(mdgXml);
                            }
                            await profileReader.LoadProfilesIntoStoreAsync().ConfigureAwait(false);
                            var converter = EaConverterFactory.EaDbToUml(source);
                            converter.Options.StoreTagDefaults = true;

                            // build model and export elements
                            var baseline = this.Repository.Read(converter, options);
                            _modelView = this.Repository.GetView(baseline);
                            // The baseline revision is what SaveAsync diffs against, so every
                            // later change is measured from the state just read.
                            Changes.RevisionOfBaseline = _modelView.CurrentRevision;
                        }
                    }
                    finally
                    {
                        options.OnReadProgress -= OnReadProgress;
                    }
                }
                _logger.Debug("done.");
            }
            catch (OperationCanceledException)
            {
                // Cancellation is passed on without the error log entry written below.
                throw;
            }
            catch (Exception e)
            {
                _logger.Error(e, "LoadModelAsync() - Error loading model.");
                throw;
            }
            finally
            {
                _logger.Info("LoadModelAsync() - exit.");
            }
        }

        public List<string> GetItemsWhereNameIsTooLong(int maxCharactersInName)
        {
            List<string> itemsWhereNameIsTooLongList = [];
            var package = Facade.GetModelObject<IMyPackage>(_trackerPackageGuid);
            // Only direct children of the tracker package are checked, not deeper descendants. A
            // missing or empty package yields an empty list.
            if (package != null && package.OwnedElements.Any())
            {
                // The comparison is strictly greater than, so a name of exactly
                // maxCharactersInName characters passes.
                var tooLongElements = package.OwnedElements.Where(ele => ele.GetSafeName().Length > maxCharactersInName);
                foreach (var tooLongElement in tooLongElements)
                {
                    // Entries are built as "(" + id tagged value + ") " + name. For example, an
                    // element "CustomerOrder" with id "A7" and a limit of 5 gives "(A7)
                    // CustomerOrder". The same element without an id tag gives "() CustomerOrder".
                    var elementGuidTV = tooLongElement.GetTaggedValueByName("id").FirstOrDefault()?.Value;
                    itemsWhereNameIsTooLongList.Add("(" + elementGuidTV + ") " + tooLongElement.GetSafeName());
                }
            }
            return itemsWhereNameIsTooLongList;
        }

        public IEnumerable<IMyUmlElement> GetElementsByStereotype(string stereotype)
        {
            // A missing object also fails the type pattern, so both a missing and a non-package
            // tracker object raise the ApplicationException.
            if (Facade.GetModelObject(_trackerPackageGuid) is not IMyPackage package)
            {
                throw new ApplicationException("ModelObject with id '" + _trackerPackageGuid + "' cannot be casted to type IMyPackage");
            }

            // Matches stereotypes case-insensitively across all descendants, not only direct
            // children. The query is lazy: the Count call in the log enumerates it once, and each
            // caller's enumeration runs it again against the current model.
            var result = package.GetDescendants<IMyUmlElement>().Where(element => element.HasStereotype(stereotype, StringComparison.InvariantCultureIgnoreCase));
            _logger.Debug($"Found {result.Count()} Items with stereotype {stereotype}");
            return result;
        }

        public void TakeChangesFrom(IUniqueMintFacade factoryToCopy)
        {
            // Blocks until the merge, including its non-saving SaveAsync pass, has finished.
            AsyncContext.Run(() => TakeChangesFromAsync(factoryToCopy));
        }

        protected override void Save(bool saveEnabled)
        {
            AsyncContext.Run(() => SaveAsync(saveEnabled));
        }

        protected override async Task SaveAsync(bool saveEnabled)
        {
            // Stored before writing because ConfirmChangesHandler, which the writer calls back,
            // returns this value and also uses it to decide whether to dump the change log.
            _saveEnabled = saveEnabled;
            try
            {
                var saveOptions = new SaveOptions
                {
                    CancellationToken = _cancellationToken
                };
                using (var progressScope = _connectorProgress.CreateScope("Save model"))
                {
                    // Progress reports with a zero or negative total are skipped instead of being
                    // passed to the progress bar.
                    saveOptions.OnSaveProgress = (name, current, total) =>
                    {
                        if (total > 0)
                        {
                            progressScope.SetProgress((int)current, (int)total);
                        }
                    };
                    // The writer reuses the connection and provider opened by LoadModelAsync. It
                    // converts the model back to EA tables through the UmlToEaDb converter and
                    // consults ConfirmChangesHandler with the pending tasks.
                    var exportTarget = new SelectiveViewDbWriter(_connectionInfo.ProviderName, _repositorySourceConnection, reader => EaConverterFactory.UmlToEaDb(reader), ConfirmChangesHandler);
                    // Only the changes between the baseline revision recorded at load and
                    // Changes.Revision are considered.
                    await Repository.SaveAsync(
                        Changes.RevisionOfBaseline,
                        Changes.Revision,
                        exportTarget,
                        saveOptions);
                }
            }
            finally
            {
                // The progress bar is hidden even when saving fails or is cancelled.
                _progressBarScope?.HideProgressBar();
            }
        }

        /// <summary>
        /// Walks each intermediate object cached in the external view that also exists in the
        /// loaded model, and rewrites the external copy before the merge. A placeholder outside the
        /// tracker package is replaced by the loaded object, and its current owner is recorded. A
        /// connected real object gets the EA-specific data of its loaded counterpart.
        /// TakeChangesFromAsync restores the returned owners after copying the tracker package.
        /// </summary>
        private IEnumerable<IntermediateReference> DetectDanglingReferences(IModelView modelView)
        {
            // Identifiers already under the tracker package in the loaded model, compared ignoring
            // case. Placeholders found in this set are left alone.
            var cachedIdentifiers = this._modelView.GetAllIdentifiers(this._trackerPackageGuid).Select(id => id.Id).ToHashSet(StringComparer.OrdinalIgnoreCase);
            var result = new List<IntermediateReference>();
            foreach (var obj in modelView.CachedElements().OfType<IIntermediateObject>())
            {
                var existingObject = this._modelView.GetObject(obj.Identifier);
                // Objects that exist only in the external model are new, and nothing is copied
                // into them.
                if (existingObject != null)
                {
                    var isPlaceholder = obj.Identifier.IsPlaceholder(modelView);
                    if (isPlaceholder)
                    {
                        if (!cachedIdentifiers.Contains(obj.Identifier.Id))
                        {
                            // Placeholders are fake and output only.  If it's not in the cache, it was dangling when cached so
                            // it was not removed with a package.
                            result.Add(new IntermediateReference(existingObject.Identifier, this._modelView.GetOwner(existingObject.Identifier), "Owner"));
                            // The rebuilt object takes its meta info, properties and tags from the
                            // loaded model. It keeps the external identifier and the external type
                            // tag read from the external object.
                            var metaTag = GetMetaInfoTag(obj.MetaInfo);
                            modelView.AddObject(new IntermediateObject(AddExternalTypeTag(existingObject.MetaInfo, metaTag), obj.Identifier, existingObject.PropertyBag.ToArray(), existingObject.Tags.ToArray()));
                        }
                    }
                    else if (CheckIntermediateObjectNeedsToBeConnected(obj.MetaInfo))
                    {
                        // Connected non-placeholder objects keep their imported values and take
                        // everything else from the previous export.
                        var readIntermediateObject = CopyEaSpecificPropetiesFromOldModelViewObject(obj, existingObject);
                        modelView.AddObject(readIntermediateObject);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Merges an object read from the external model with the one already in the loaded model.
        /// The NType info tag always comes from the previous object. The read object's
        /// ImportedValues info tag lists which properties and tags the import owns.
        /// </summary>
        private static IIntermediateObject CopyEaSpecificPropetiesFromOldModelViewObject(IIntermediateObject readObject, IIntermediateObject previouslyExportedObject)
        {
            string? nType = previouslyExportedObject.MetaInfo.GetInfoTag("NType");
            IntermediateObjectBuilder builder = readObject.ToBuilder();
            builder.MetaInfo.AddOrUpdateInfoTag("NType", nType);
            // ImportedValues is a comma-separated list: entries starting with "T:" name tags, and
            // the rest are property full names. For example, "T:Status,X,T:Owner" gives the
            // case-insensitive tag set {Status, Owner} and a property list holding the parsed X.
            var importedProperties = readObject.MetaInfo.GetInfoTag("ImportedValues")?.Split(',', StringSplitOptions.RemoveEmptyEntries);
            var importedPropertiesAsHashSet = importedProperties?.Where(x => x.StartsWith("T:", StringComparison.Ordinal)).Select(x => x.Substring(2)).ToHashSet(StringComparer.OrdinalIgnoreCase);
            var importedPropertiesAsList = importedProperties?.Where(x => !x.StartsWith("T:", StringComparison.Ordinal)).Select(x => new PropertyFullName(x)).ToList();
            foreach (var exportedProperty in previouslyExportedObject.PropertyBag)
            {
                // Without an ImportedValues tag, every previous property is copied. Otherwise a
                // property is copied only when no listed entry matches both its name and its
                // namespace, so imported values from the external side are not overwritten.
                if (importedPropertiesAsList == null
                    || !importedPropertiesAsList.Any(x => x.PropertyName == exportedProperty.Name && x.PropertyNamespace == exportedProperty.Namespace))
                {
                    // Not imported, add
                    builder.AddOrUpdateProperty(exportedProperty.Name, exportedProperty.Namespace, exportedProperty.Value);
                }
            }
            foreach (var exportedTag in previouslyExportedObject.Tags)
            {
                // A null tag set never compares equal to true, so without ImportedValues every
                // previous tag is copied by the else branch.
                if (importedPropertiesAsHashSet?.Contains(exportedTag.Name) == true)
                {
                    // An imported tag that is not an IntermediateTagExt is neither rebuilt nor
                    // copied, which leaves whatever the read object has.
                    if (exportedTag is IntermediateTagExt importedExtTag)
                    {
                        // property was imported. only write it out if we can find tag values, if not
                        // it's a problem with eg. order of elements in import and skip it.

                        var intermediateObjectTag = readObject.GetTag(exportedTag.Name);

                        // An empty name means the read object lacks the tag.
                        if (!string.IsNullOrEmpty(intermediateObjectTag.Name))
                        {
                            // The rebuilt tag keeps the guid, base class and NoTruncate of the
                            // previous tag and takes its value from the read object. Its notes
                            // come from the read tag only when that tag is an extended tag with
                            // non-empty notes; otherwise they come from the previous tag.
                            var extTag = IntermediateTagExt.Create(importedExtTag.Name, intermediateObjectTag.Value, importedExtTag.Guid, importedExtTag.BaseClass, intermediateObjectTag is IntermediateTagExt tagExt && !string.IsNullOrEmpty(tagExt.Notes) ? tagExt.Notes : importedExtTag.Notes, importedExtTag.NoTruncate);
                            // Tags with this name are removed first, so the rebuilt tag is the
                            // only one of that name afterwards.
                            builder.DeleteTags(extTag.Name);
                            builder.AddTag(extTag);
                        }
                    }
                }
                else
                {
                    // Tags the import does not own are taken from the previous export, updating a
                    // read tag of the same name.
                    builder.AddOrUpdateTag(exportedTag);
                }
            }
            return builder.ToIntermediateObject();
        }

        protected void WriteImportDebugInformation(IModelView externalModel)
        {
        }

        /// <summary>
        /// Reads from the loaded model view directly, not through the facade, so only LoadModel
        /// must have run. A missing tracker package gives null with isExport false. A package
        /// without a configuration or direction tag throws.
        /// </summary>
        public string GetMappingConfiguration(out bool isExport)
        {
            isExport = false;
            string? configuration = null;
            _logger.Debug("Get configuration from package {0}", _trackerPackageGuid);
            var package = this._modelView.GetObject(_trackerPackageGuid);
            if (package == null)
            {
                _logger.Debug("Configuration package not found {0}", _trackerPackageGuid);
            }
            else
            {
                var configTag = package.GetTag("configuration");
                // A tag with a null name stands for a missing tag.
                if (configTag == null || configTag.Name == null)
                {
                    throw new ApplicationException("Configuration not found!");
                }
                configuration = configTag.Value;

                var directionTag = package.GetTag("direction");
                if (directionTag == null || directionTag.Name == null)
                {
                    throw new ApplicationException("Direction not found!");
                }
                // Only the exact, case-sensitive value "FromEa" marks an export. Any other
                // direction value, such as "fromea", counts as an import.
                isExport = directionTag.Value == "FromEa";
                _logger.Debug("Direction: {0}", directionTag.Value);
            }
            return configuration;
        }

        /// <summary>
        /// Splits a property full name from the ImportedValues list into name and namespace, so it
        /// can be matched against PropertyBag entries. The first part parsed by ParseMyUmlName is
        /// discarded.
        /// </summary>
        private readonly record struct PropertyFullName
        {
            public PropertyFullName(string fullName)
            {
                PropertyItem.ParseMyUmlName(fullName, out _, out var propertyName, out var propertyNamespace);
                PropertyName = propertyName;
                PropertyNamespace = propertyNamespace;
            }

            public string PropertyName { get; init; }

            public string PropertyNamespace { get; init; }
        }

        /// <summary>
        /// Called back by the save writer with the pending write tasks. It counts and logs the
        /// tasks into Changes and returns the stored save flag to the writer.
        /// </summary>
        protected override bool ConfirmChangesHandler(IEnumerable<IWriteTask> updateTasks, IEnumerable<IWriteTask> createTasks, IEnumerable<IWriteTask> deleteTasks)
        {
            // A connector extension table task is one whose meta info carries an external type.
            // Deletions, by contrast, are collected from every task regardless of type.
            var updatedConnectorExtensionTables = updateTasks.Where(x => CheckMetaTypeIsConnected(x.MetaInfo)).Select(x => x.IntermediateObjectGuid.Id).ToHashSet();
            var createdConnectorExtensionTables = createTasks.Where(x => CheckMetaTypeIsConnected(x.MetaInfo)).Select(x => x.IntermediateObjectGuid.Id).ToHashSet();
            var allDeletedExtensionTables = deleteTasks.Select(x => x.IntermediateObjectGuid.Id).ToHashSet();
            var updatedOrCreatedExtensionTables = createdConnectorExtensionTables.Concat(updatedConnectorExtensionTables).ToHashSet();

            // Tasks on the watched tagged-value tables are attributed to their owning object
            // further down. A task without an EaTable info tag never matches.
            var updatedTaggedValues = updateTasks.Where(x => s_tablesToWatch.Contains(x.MetaInfo.GetInfoTag("EaTable"))).ToList();
            var createdTaggedValues = createTasks.Where(x => s_tablesToWatch.Contains(x.MetaInfo.GetInfoTag("EaTable"))).ToList();
            var deletedTaggedValues = deleteTasks.Where(x => s_tablesToWatch.Contains(x.MetaInfo.GetInfoTag("EaTable"))).ToList();
            _logger.Info("UpdateExCount: {0}, CreateExCount: {1}, DeleteAllCount: {2}", updatedConnectorExtensionTables.Count, createdConnectorExtensionTables.Count, allDeletedExtensionTables.Count);
            _logger.Info("UpdateTvCount: {0}, CreateTvCount: {1}, DeleteTvCount: {2}", updatedTaggedValues.Count, createdTaggedValues.Count, deletedTaggedValues.Count);

            // Tagged-value changes are grouped by owning object. Owners already counted as created
            // or updated extension tables are dropped, so no object is counted twice.
            var changedOwners = updatedTaggedValues.Concat(createdTaggedValues).Concat(deletedTaggedValues).
                                    GroupBy(x => x.IntermediateObjectOwnerGuid).Where(x => !updatedOrCreatedExtensionTables.Contains(x.Key.Id));

            // Example: updated extension tables {A}, created {B}, and tagged-value changes owned
            // by A, B and C give Updated {A, C} and Created {B}.
            Changes.Updated = updatedConnectorExtensionTables.Union(changedOwners.Select(x => x.Key.Id)).ToHashSet();

            Changes.Created = createdConnectorExtensionTables;

            // Deleted extension tables are an indication that an existing connector was "fixed", so there's no reason to
            // count it as a new connector.
            var toBeUpdated = allDeletedExtensionTables.Intersect(createdConnectorExtensionTables).ToHashSet();
            // Example: created {A, B} and deleted {B, C} give toBeUpdated {B}. B moves from
            // Created to Updated, while C, deleted but not recreated, is in neither set.
            Changes.Updated.UnionWith(toBeUpdated);
            Changes.Created.ExceptWith(toBeUpdated);

            _logger.Info($"UpdateCount: {Changes.UpdateCount}, CreateCount: {Changes.CreateCount}, NewConnectors: {Changes.NewConnectors.Count}, MarkedDeleted: {Changes.MarkedDeleted.Count}");

            // The full task dump goes to the change log only when its target is active and saving
            // is disabled, as in the SaveAsync(false) pass that TakeChangesFromAsync runs.
            if (_isChangeLogTargetActive && !_saveEnabled)
            {
                _changeLogger.Info("=============== Import ===============");
                _changeLogger.Info("TrackerPackageGuid: " + _trackerPackageGuid);
                foreach (var item in updateTasks)
                {
                    _changeLogger.Debug(WriteTaskToString(item));
                }

                foreach (var item in createTasks)
                {
                    _changeLogger.Debug(WriteTaskToString(item));
                }

                foreach (var item in deleteTasks)
                {
                    _changeLogger.Debug(WriteTaskToString(item));
                }

                _changeLogger.Info("UpdateExCount: {0}, CreateExCount: {1}, DeleteAllCount: {2}", updatedConnectorExtensionTables.Count, createdConnectorExtensionTables.Count, allDeletedExtensionTables.Count);
                _changeLogger.Info("UpdateTvCount: {0}, CreateTvCount: {1}, DeleteTvCount: {2}", updatedTaggedValues.Count, createdTaggedValues.Count, deletedTaggedValues.Count);
                _changeLogger.Info($"UpdateCount: {Changes.UpdateCount}, CreateCount: {Changes.CreateCount}, NewConnectors: {Changes.NewConnectors.Count}, MarkedDeleted: {Changes.MarkedDeleted.Count}");
            }

            // Returning the stored flag means the answer is false during that non-saving pass.
            return _saveEnabled;
        }

        /// <summary>
        /// Ordinal, case-sensitive comparison of the tag name.
        /// </summary>
        private bool IsExternalId(IIntermediateTag tag) => tag.Name.Equals(_externalIdTag);

        /// <summary>
        /// EA tables whose rows hold tagged values or object properties; ConfirmChangesHandler
        /// attributes changes in them to the owning object.
        /// </summary>
        private static HashSet<string> s_tablesToWatch = ["t_objectproperties", "t_taggedvalue", "t_connectortag", "t_operationtag", "t_attributetag"];

        public async Task TakeChangesFromAsync(IUniqueMintFacade externalFacade)
        {
            // The whole merge runs on a thread-pool task, and the order of its steps matters.
            // Every detection step (suspected references, dangling owners, modified and deleted
            // items, new connectors) must see the loaded model before the external tracker package
            // is copied into it.
            await Task.Run(async () =>
            {
                _logger.Info("TakeChangesFromAsync() - entering....");
                Stopwatch sw = Stopwatch.StartNew();
                // Both models must contain the tracker package under the same identifier. If
                // either is missing, the merge ends before anything is changed.
                if (Facade.GetModelObject(_trackerPackageGuid) is not IMyPackage eaPackage)
                    throw new WrapperException($"IMyPackage with id {_trackerPackageGuid} not found (eaFacade).");

                // external model export destination is empty package
                if (externalFacade.GetModelObject(_trackerPackageGuid) is not IMyPackage externalPackage)
                    throw new WrapperException($"IMyPackage with id {_trackerPackageGuid} not found (externalFacade).");

                // The suspected-link helper is created only when that flag is on. The existing
                // suspected references are captured before any copy, so they can be marked again
                // afterwards.
                var suspectedLinks =
                    this._useSuspectedFlagOnConnectors
                        ? new EASuspectedLinks(this._trackerPackageGuid, this.Facade, this._externalIdTag)
                        : null;
                var existingSuspectedReferences = suspectedLinks?.GetExistingSuspectedReferences();
                // Reference data is copied only when the external model contains its root.
                if (externalFacade.GetModelObject(MelteBex.UniqueMint.ReferenceData.Instance.Root.Id) != null)
                {
                    //copy from eax to eax, including referenced elements
                    externalFacade.ModelView.CopyToAdditive(this._modelView, [MelteBex.UniqueMint.ReferenceData.Instance.Root], []);
                }

                // delete all diagrams first from the copied tracker package
                EnterpriseArchitectWrapperBase<TExternalId>.DeleteAllDiagrams(eaPackage, externalFacade.ModelView);

                //So that updating a package results in underlying namespace structure being imported from external source
                this.ClearSourcePackageNamespace(externalFacade.ModelView);

                // Must run before the tracker package copy, because it compares external objects
                // with the loaded model and rewrites the external view.
                var references = this.DetectDanglingReferences(externalFacade.ModelView);

                //Move model structure under Tracker package
                //Structure from Source New model import doesn't know about Tracker package
                //Add necessary NamespaceRoot, so that all source elements live under the Tracker package, common ancestor with dangling references
                var namespaceRoot = externalFacade.GetModelObject("{D9700015-6EFB-475E-AFB6-1FD740E9B6ED}") as IMyNamedElement;
                // The namespace root is looked up by a fixed identifier. A root that is absent, or
                // whose children own nothing, is not copied.
                if (namespaceRoot != null)
                {
                    //only copy NamespaceRoot if it holds elements that own further elements
                    if (namespaceRoot.OwnedElements.Any(y => y.OwnedElements.Any()))
                    {
                        externalFacade.ModelView.CopyToAdditive(this._modelView, ["{D9700015-6EFB-475E-AFB6-1FD740E9B6ED}"], []);
                    }
                }

                string strLog = "TakeChangesFromAsync() - step #1 (" + String.Format("{0:0.0}", sw.Elapsed.TotalSeconds) + "s)";
                _logger.Info(strLog);

                // Modified items are detected against the pre-copy model, like the deletion and
                // new-connector checks below.
                var existingSuspectedItems = suspectedLinks?.DetectModifiedItems(externalFacade.ModelView);

                var externallyDeletedObjects = new ExternallyDeletedObjects(this.Facade, externalFacade, eaPackage, externalPackage, this._externalIdTag);
                // Deleted connectors are detected now but marked only after the copy, further
                // down.
                if (this._useDeletedFlagOnConnectors)
                {
                    externallyDeletedObjects.DetectDeletedConnectors();
                }
                if (this._useDeletedFlagOnItems)
                {
                    externallyDeletedObjects.MarkDeletedItems();
                }

                var eaDiagramWrapper = new EADiagramWrapper(eaPackage, externalPackage);
                // New external connectors are found now, while their diagram links are created
                // after the copy.
                eaDiagramWrapper.FindNewExternalConnectors();

                strLog = "TakeChangesFromAsync() - step #2 (" + String.Format("{0:0.0}", sw.Elapsed.TotalSeconds) + "s)";
                _logger.Info(strLog);

                //Save model under Tracker package
                externalFacade.ModelView.CopyToAdditive(this._modelView, [this._trackerPackageGuid], [], eaPackage?.Owner.Identifier);

                //Update parents of top level external source elements.
                foreach (var danglingReference in references)
                {
                    // Puts each dangling object back under the owner it had before the copy.
                    this._modelView.SetOwner(danglingReference.Source, danglingReference.Target);
                }

                //Cleanup empty NamespaceRoot
                namespaceRoot = Facade.GetModelObject("{D9700015-6EFB-475E-AFB6-1FD740E9B6ED}") as IMyNamedElement;
                // Removes namespace root children that own nothing, then removes the root itself
                // if no child remains.
                if (namespaceRoot != null)
                {
                    foreach (var child in namespaceRoot.OwnedElements)
                    {
                        if (!child.OwnedElements.Any()) { ((IModelObject)child).Delete(); }
                    }
                    if (!namespaceRoot.OwnedElements.Any())
                    {
                        ((IModelObject)namespaceRoot).Delete();
                    }
                }

                strLog = "TakeChangesFromAsync() - step #3 (" + String.Format("{0:0.0}", sw.Elapsed.TotalSeconds) + "s)";
                _logger.Info(strLog);

                this.WriteImportDebugInformation(externalFacade.ModelView);

                eaDiagramWrapper.CreateNewDiagramLinks();

                strLog = "TakeChangesFromAsync() - step #4 (" + String.Format("{0:0.0}", sw.Elapsed.TotalSeconds) + "s)";
                _logger.Info(strLog);

                // Both marking calls use data captured before the copy.
                if (suspectedLinks != null)
                {
                    suspectedLinks.MarkAsSuspected(existingSuspectedReferences);
                    suspectedLinks.MarkInReferencesAsSuspected(existingSuspectedItems, eaPackage);
                }

                if (this._useDeletedFlagOnConnectors)
                {
                    externallyDeletedObjects.MarkDeletedConnectors();
                }

                this.Changes.NewConnectors = eaDiagramWrapper.NewConnectors;
                // Deleted connectors and deleted items are joined into one set, so an identifier
                // found by both detections appears once.
                this.Changes.MarkedDeleted = externallyDeletedObjects.DeletedConnectorGuids.Union(externallyDeletedObjects.DeletedItemGuids).ToHashSet();

                strLog = "TakeChangesFromAsync() - step #5 (" + String.Format("{0:0.0}", sw.Elapsed.TotalSeconds) + "s)";
                _logger.Info(strLog);

                // The revision is captured before the save pass and before the lastSync tag is
                // set, so the diff covers only the merge itself.
                this.Changes.Revision = this.Facade.ModelView.CurrentRevision;
                // Saving is disabled here; the pass fills the counts in Changes through
                // ConfirmChangesHandler.
                await this.SaveAsync(false).ConfigureAwait(false);

                if (eaPackage != null)
                {
                    // lastSync stores the local clock as ticks. It is written after
                    // Changes.Revision was taken, so it is not part of that revision.
                    eaPackage.AddOrUpdateTaggedValue("lastSync", DateTime.Now.Ticks.ToString());
                }
                strLog = "TakeChangesFromAsync() - exit. (" + String.Format("{0:0.0}", sw.Elapsed.TotalSeconds) + "s)";
                _logger.Info(strLog);
            });
        }

        /// <summary>
        /// Permanently deletes the diagrams found below the package from the given model.
        /// </summary>
        /// <param name="eaPackage"></param>
        /// <param name="externalModel"></param>
        private static void DeleteAllDiagrams(IMyPackage eaPackage, IModelView externalModel)
        {
            // The identifiers come from the loaded model's package, but the deletion happens in
            // the external view, so the later copy brings no diagram with those identifiers.
            var diagrams = eaPackage.GetDescendants().OfType<IMyDiagram>();
            foreach (var diagram in diagrams)
            {
                externalModel.DeleteObject(diagram.Identifier);
            }
        }

        /// <summary>
        /// Handles every connected, non-placeholder external object that also exists in the loaded
        /// model. For each one, it removes the Stereotype and PrimaryStereotype references and
        /// blanks the stereotype string tag in the loaded model before the merge.
        /// </summary>
        private void ClearSourcePackageNamespace(IModelView externalModel)
        {
            foreach (string modelObjectIdentifier in externalModel.CachedElements().OfType<IIntermediateObject>().
                                                        Where(x => CheckIntermediateObjectNeedsToBeConnected(x.MetaInfo)).
                                                        Where(x => !x.Identifier.IsPlaceholder(externalModel)).
                                                        Select(x => x.Identifier.Id))
            {
                IIntermediateObject referencedObject = _modelView.GetObject(modelObjectIdentifier);
                if (referencedObject != null)
                {
                    _modelView.DeleteReferences(modelObjectIdentifier, "Stereotype");
                    _modelView.DeleteReferences(modelObjectIdentifier, "PrimaryStereotype");
                    // The object returned by AddOrUpdateTag is stored back into the view.
                    _modelView.AddObject(referencedObject.AddOrUpdateTag("EA Specifics 1.0::StereotypeString", ""));
                }
            }
        }

        public void UpdateDiagramModifyDates(string packageGuid, HashSet<string> diagramGuidList)
        {
            var package = Facade.GetModelObject<IMyPackage>(packageGuid);
            // A missing package only logs a warning and returns without changing anything.
            if (package == null)
            {
                _logger.Warn("DetectDiagramChanges() - package with guid '" + packageGuid + "' not found.");
                return;
            }

            foreach (var diagram in package.GetDescendants<IMyDiagram>())
            {
                // Only diagrams below the package whose identifier is in the set are stamped,
                // using the current UTC time in round-trip "o" format.
                if (diagramGuidList.Contains(diagram.Identifier.Id))
                {
                    diagram.AddOrUpdateTaggedValue("Element Metadata 1.0::ModifiedDate", DateTime.UtcNow.ToString("o"));
                }
            }
        }

        public Task<Dictionary<string, string>> EvaluateDiagramChangesAsync(IPackageBaseInfo packageInfo)
        {
            // The package lookup runs before the task starts, so a missing package throws on the
            // call itself instead of faulting the returned task.
            IMyPackage package = Facade.GetModelObject<IMyPackage>(packageInfo.PackageGuid);
            if (package == null)
            {
                _logger.Error("EvaluateDiagramChangesAsync(" + packageInfo.PackageGuid + ") - package not found.");
                throw new WrapperException("Package with guid '" + packageInfo.PackageGuid + "' not found.");
            }

            return Task.Run(() =>
            {
                try
                {
                    Dictionary<string, string> diagramInfoList = new Dictionary<string, string>();
                    foreach (var diagram in package.GetDescendants<IMyDiagram>())
                    {
                        var diagramHash = GetDiagramHash(diagram);
                        var updateDiagramModifiedDate = false;

                        // A diagram with no earlier hash, or with a hash that differs
                        // (case-sensitive string comparison), gets a new modified date.
                        if (!packageInfo.DiagramObjects.TryGetValue(diagram.Identifier.Id, out var existingHash))
                        {
                            updateDiagramModifiedDate = true;
                        }
                        else
                        {
                            updateDiagramModifiedDate = !diagramHash.Equals(existingHash);
                        }

                        if (updateDiagramModifiedDate)
                        {
                            diagram.AddOrUpdateTaggedValue("Element Metadata 1.0::ModifiedDate", DateTime.UtcNow.ToString("o"));
                        }

                        // The returned map holds each diagram's current hash keyed by its
                        // identifier; a repeated identifier would make Add throw.
                        diagramInfoList.Add(diagram.Identifier.Id, diagramHash);
                    }
                    return diagramInfoList;
                }
                catch (Exception e)
                {
                    _logger.Error(e, "EvaluateDiagramChangesAsync(" + packageInfo.PackageGuid + ") - error evaluating diagram changes.");
                    throw;
                }
            });
        }

        /// <summary>
        /// Hashes a diagram by copying it, its node and edge objects, and the elements they show
        /// into an isolated temporary repository. It then strips volatile tags from the copy and
        /// hashes a raw export of it.
        /// </summary>
        private string GetDiagramHash(IMyDiagram diagram)
        {
            //Order the diagram elements, sort actually does for whatever reason it does not work but OrderBy does.
            var orderedModelObjects = diagram.GraphNodes.OfType<IMyUmlElement>().Union(diagram.GraphEdges).
                                      Union(diagram.GraphNodes.Select(x => x.Element)).
                                      Union(diagram.GraphEdges.Select(x => x.Element)).Union([diagram]).OrderBy(x => x.Identifier);

            using IIntermediateRepository tempModel = new IntermediateRepository("IsolatedIR");
            // The copy goes into an empty static view of the temporary repository, which is
            // disposed when the method returns.
            var targetView = new StaticView(tempModel, null, tempModel.EmptyModel);
            this.Facade.ModelView.CopyTo(targetView, orderedModelObjects.Select(x => x.Identifier).ToList());
            var view = tempModel.GetView(targetView.CurrentRevision);
            // A facade over the copied view, so the tag removal below touches only the temporary
            // copy, not the loaded model.
            var defaultFacade = UniqueMintFacadeFactory.CreateFacade(view);
            //these values always have a different value even without any changes made
            SetNullOnMetaDataRelatedProperties(defaultFacade);
            return CalculateHexHashForIdInModel(tempModel, view.CurrentRevision, diagram.Identifier.Id);

        }

        /// <summary>
        /// Removes the modified-date tag from the first diagram found and the geometry tag from
        /// every UML element in the copy.
        /// </summary>
        private void SetNullOnMetaDataRelatedProperties(IFacade tempFacade)
        {
            var modelObjects = tempFacade.GetRootModelObjects().SelectMany(x => x.GetDescendantsAndSelf());
            modelObjects.OfType<IMyDiagram>().FirstOrDefault()?.RemoveTaggedValue("Element Metadata 1.0::ModifiedDate");
            foreach (var item in modelObjects.OfType<IMyUmlElement>())
            {
                item.RemoveTaggedValue("Element Metadata 1.0::Geometry");
            }
        }

        /// <summary>
        /// Exports the repository state at the given revision as raw text into memory and hashes it
        /// with 64-bit XxHash3. The 8 resulting bytes become a 16-character uppercase hex string.
        /// </summary>
        private static string CalculateHexHashForIdInModel(IIntermediateRepository repository, ObjectId objectId, string identifier)
        {
            var raw = new ReadRawWriter(null);
            using var memoryStream = new MemoryStream();
            using var defaultDiagramStreamWrite = new StreamWriter(memoryStream);
            {
                raw.Export(repository, objectId, defaultDiagramStreamWrite);
                // Flush moves the buffered text into the stream before ToArray reads it; without
                // it the hash could cover a truncated export.
                defaultDiagramStreamWrite.Flush();
                return Convert.ToHexString(XxHash3.Hash(memoryStream.ToArray()));
            }
        }
    }
}

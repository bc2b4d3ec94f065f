/*
 * Synchronises a tracker package between an external system, reached through an API connector, and
 * an EA model, using revisioned intermediate model views. TakeChangesFromAsync drives the flow. It
 * first corrects the baseline view and records its revision, then copies, prunes, tags and
 * reorders objects from the EA facade into the tracker views. It ends with SaveAsync as a
 * statistics-only pass over that revision range. Ids are translated through the reader data maps,
 * with fallbacks when no entry exists, and the synchronous wrappers block on their async
 * counterparts through AsyncContext.
 */
namespace AlraNex.Connect.Common.Connector.Contract;

using System.Diagnostics;
using Extension;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.ApiConnector.Extensions;
using AlraNex.Connect.Common.Authentication;
using AlraNex.Connect.Common.Mapping;
using AlraNex.Connect.Common.Mapping.Converter;
using AlraNex.Connect.Common.Settings;
using MelteBex.DataModels.MyUml.DiagramInterchange;
using MelteBex.DataModels.MyUml.Uml2;
using MelteBex.DataModels.MyUml.Uml2.Classes;
using MelteBex.DataModels.MyUml.Uml2.Components;
using MelteBex.DataModels.MyUml.Uml2.ICommonalities;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.DataModels.UniqueMint.MetaData.BuiltInQueries;
using MelteBex.UniqueMint;
using MelteBex.UniqueMint.Adapter.ReadEaDB;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Contracts.Extensions;
using MelteBex.UniqueMint.Contracts.ModelReaders;
using MelteBex.UniqueMint.Extensions;
using MelteBex.UniqueMint.Facade;
using Nito.AsyncEx;
using AlraNex.Connect.Common.ApiConnector;

public abstract partial class ExternalWrapper<TExternalId> : WrapperBase, IExternalWrapper<TExternalId>
{
    /// <summary>
    /// Supplies the item count, the sort settings and the sync result, and is disposed together
    /// with the wrapper.
    /// </summary>
    protected readonly IApiConnector<TExternalId> _apiConnector;
    /// <summary>
    /// Holds the id maps for both directions; while it is null, both translation methods use their
    /// fallbacks.
    /// </summary>
    protected IReaderData<TExternalId> _readerData;
    /// <summary>
    /// Target of SaveAsync; it must be assigned before any save, because SaveAsync sets
    /// IsStatisticsRun on it without a null check.
    /// </summary>
    protected IApiConnectorWriter _writeAdapter;
    /// <summary>
    /// Root of the obsolete items; when null or empty, RemoveObjectsDeletedInEa neither excludes
    /// nor restores obsolete objects.
    /// </summary>
    protected string _obsoleteItemsObjectGuid;
    protected string _mappingString;
    protected IMap _mapping;
    protected bool _diagramsOnly;
    /// <summary>
    /// Handed to ImportIntegrityCheck.IntegrityCheck together with both model views.
    /// </summary>
    protected Dictionary<string, MatchingRule> _usedMatchingRules = new Dictionary<string, MatchingRule>();
    /// <summary>
    /// Returned by InternalIdToExternal for every internal id that has no mapped external id.
    /// </summary>
    private TExternalId _defaultExternalId;

    public ExternalWrapper(string trackerPackageGuid, TExternalId defaultExternalId,
        IApiConnector<TExternalId> apiConnector, string mappingString, IExtendedProgressBarScope progressBar,
        CancellationToken cancellationToken) : base(trackerPackageGuid, progressBar, cancellationToken)
    {
        _mappingString = mappingString;
        _defaultExternalId = defaultExternalId;
        _apiConnector = apiConnector;
    }

    /// <summary>
    /// Throws while _mapping is null, so UpdateDiagramModifiedTag, the created-by-plugin filter and
    /// the external-type predicate all fail the same way until the mapping is set.
    /// </summary>
    public IMap Mapping => _mapping ?? throw new ApplicationException("LoadModel() must be executed first before accessing Mapping property.");
    /// <summary>
    /// Counts the connector's items again on each access; gives 0 when there is no connector.
    /// </summary>
    public int LoadedItems => _apiConnector?.AllItems.Count() ?? 0;

    protected override void Save(bool saveEnabled)
    {
        // AsyncContext.Run executes the async save on a single-threaded context and blocks until
        // it completes, so synchronous callers get exceptions directly.
        AsyncContext.Run(() => SaveAsync(saveEnabled));
    }

    protected override async Task SaveAsync(bool saveEnabled)
    {
        this._saveEnabled = saveEnabled;
        // A disabled save puts the writer into statistics mode; TakeChangesFromAsync always takes
        // this path by passing false.
        _writeAdapter.IsStatisticsRun = !saveEnabled;
        try
        {
            SaveOptions options = new SaveOptions();
            options.OnSaveProgress = ReportSaveProgress;

            // The writer receives the changes between the baseline revision and the current
            // revision, and progress is reported through ReportSaveProgress.
            await Repository.SaveAsync(this.Changes.RevisionOfBaseline, Changes.Revision, _writeAdapter, options);
        }
        finally
        {
            // The bar is hidden in finally, so it also disappears when the save throws.
            _progressBarScope?.HideProgressBar();
        }
    }

    public virtual string ExternalIdToInternal(TExternalId externalId)
    {
        // The null-conditional with ?? false treats missing reader data like a missing entry; both
        // cases fall back to a GUID generated from the external id's string form.
        if (!(_readerData?.ExternalToInternalIds.TryGetValue(externalId, out string eaGuid) ?? false))
            return GuidGenerator.GetGuid(externalId.ToString());
        return eaGuid;
    }

    public virtual TExternalId InternalIdToExternal(string eaGuid)
    {
        // Missing reader data or an unknown GUID yields _defaultExternalId, so callers cannot tell
        // an unmapped id from the default one.
        if (!(_readerData?.InternalToExternalIds.TryGetValue(eaGuid, out TExternalId externalId) ?? false))
            return _defaultExternalId;
        return externalId;
    }

    public void LoadModel(bool isExportMapping, IIntermediateRepository repository)
    {
        // Blocks the caller on LoadModelAsync in the same way Save blocks on SaveAsync.
        AsyncContext.Run(() => LoadModelAsync(isExportMapping, repository));
    }

    public abstract Task LoadModelAsync(bool isExportMapping, IIntermediateRepository repository);

    protected abstract void GeneratePureChangeView();

    protected abstract string GetLocationTagValue(IMyPackage contextPackage);

    public void TakeChangesFrom(IUniqueMintFacade eaFacade, bool diagramsOnly)
    {
        AsyncContext.Run(() => TakeChangesFromAsync(eaFacade, diagramsOnly));
    }

    /// <summary>
    /// The two baseline fixes run first because each captures Changes.RevisionOfBaseline; their
    /// corrections thereby become part of the baseline and are not counted as changes. Every later
    /// step is measured against that revision. The sequence runs on a thread-pool thread through
    /// Task.Run and ends with a statistics save.
    /// </summary>
    public virtual async Task TakeChangesFromAsync(IUniqueMintFacade eaFacade, bool diagramsOnly, IExtendedProgressBarScope progressBarScope = null)
    {
        _logger.Info($"TakeChangesFromAsync(diagramsOnly: {diagramsOnly}) - entering...");
        var stopwatch = Stopwatch.StartNew();
        this._diagramsOnly = diagramsOnly;
        _logger.Debug("Copy EA items to UM.");

        await Task.Run(async () =>
        {
            // There are thirteen steps. Because the updates use post-increment, the bar trails by
            // one: after FixBaselineDiagramInfo it still shows 0/13, after GeneratePureChangeView
            // 12/13, and the final update after the save shows 13/13, which is 1.0.
            double maxProcessSteps = 13;
            double currentProcessStep = 0;

            progressBarScope?.ShowProgressBar();
            progressBarScope?.UpdateProgressBar(currentProcessStep / maxProcessSteps);

            // If the tracker package is absent from the EA facade, nothing can be copied, so the
            // method throws before it changes any view.
            IMyPackage UmlPackageWhereToCopy =
                eaFacade.GetModelObject((Identifier)this._trackerPackageGuid) as IMyPackage;

            if (UmlPackageWhereToCopy == null)
            {
                throw new WrapperException("IMyPackage with id " + _trackerPackageGuid +
                                           " not found (eaFacade).");
            }

            try
            {
                #region process

                #region selection in UM-EA

                // FixBaselineDiagramInfo
                FixBaselineDiagramInfo(eaFacade);

                #region debug

                _logger.Info($"TakeChangesFromAsync(diagramsOnly: {diagramsOnly}) - #FixBaselineDiagramInfo: {stopwatch.Elapsed.TotalSeconds:0.00}s");

                #endregion
                // currentProcessStep is still 0 here, so this report repeats 0/13 and only
                // afterwards advances the counter to 1.
                if (progressBarScope != null)
                    progressBarScope.UpdateProgressBar(currentProcessStep++ / maxProcessSteps);

                // FixBaselineforMultifieldMappings
                FixBaselineforMultifieldMappings(eaFacade);
                if (progressBarScope != null)
                    progressBarScope.UpdateProgressBar(currentProcessStep++ / maxProcessSteps);

                #region debug

                _logger.Info($"TakeChangesFromAsync(diagramsOnly: {diagramsOnly}) - #FixBaselineforMultifieldMappings: {stopwatch.Elapsed.TotalSeconds:0.00}s");

                #endregion

                // fill with all packages and diagrams
                if (eaFacade.GetModelObject((Identifier)ReferenceData.Instance.Root.Id) != null)
                {
                    // The reference root and its packages and diagrams are copied additively only
                    // when the EA facade actually contains the root object.
                    eaFacade.ModelView.CopyToAdditive(_modelView,
                        new List<Identifier> { ReferenceData.Instance.Root }, new List<Identifier>());
                }
                if (progressBarScope != null)
                    progressBarScope.UpdateProgressBar(currentProcessStep++ / maxProcessSteps);

                // Stale objects are removed from the tracker view before the EA content is merged
                // in at the CopyToAdditive step further down.
                RemoveCreatedObjectsMissingInEa(eaFacade);
                if (progressBarScope != null)
                    progressBarScope.UpdateProgressBar(currentProcessStep++ / maxProcessSteps);

                RemoveObjectsDeletedInEa(eaFacade);
                if (progressBarScope != null)
                    progressBarScope.UpdateProgressBar(currentProcessStep++ / maxProcessSteps);

                PrepareTrackerElements(eaFacade.ModelView, UmlPackageWhereToCopy);
                if (progressBarScope != null)
                    progressBarScope.UpdateProgressBar(currentProcessStep++ / maxProcessSteps);

                // CopyOutObjectRefrencesToUM
                CopyOutObjectRefrencesToUM(eaFacade.ModelView, UmlPackageWhereToCopy);
                if (progressBarScope != null)
                    progressBarScope.UpdateProgressBar(currentProcessStep++ / maxProcessSteps);

                // Runs after CopyOutObjectRefrencesToUM has written UM::#Type tags into the EA
                // view; it moves stereotype references and StereotypeString tags into
                // Facade.ModelView.
                AssignStereotypes(eaFacade.ModelView);
                if (progressBarScope != null)
                    progressBarScope.UpdateProgressBar(currentProcessStep++ / maxProcessSteps);

                // Copies every object directly owned by the tracker package in EA into _modelView,
                // passing the tracker package id as the final argument. The EA view already
                // carries the tags added in the earlier steps.
                eaFacade.ModelView.CopyToAdditive(_modelView, new List<Identifier>(UmlPackageWhereToCopy.OwnedElements.Select(r => r.Identifier)), new List<Identifier>(), (Identifier)_trackerPackageGuid);
                if (progressBarScope != null)
                    progressBarScope.UpdateProgressBar(currentProcessStep++ / maxProcessSteps);

                // set "DiagramModified" to be used in EA Connect for Confluence (um.client sorts diagrams by this value)
                UpdateDiagramModifiedTag();
                if (progressBarScope != null)
                    progressBarScope.UpdateProgressBar(currentProcessStep++ / maxProcessSteps);

                RemoveIncompleteConnections(eaFacade);
                if (progressBarScope != null)
                    progressBarScope.UpdateProgressBar(currentProcessStep++ / maxProcessSteps);

                // add the position of the owned elements to the Sort::Ordinal tag
                AddParentIdentifiersToOrdinal();
                if (progressBarScope != null)
                    progressBarScope.UpdateProgressBar(currentProcessStep++ / maxProcessSteps);

                #region isGenerateView

                // Implemented by the derived wrapper.
                GeneratePureChangeView();
                if (progressBarScope != null)
                    progressBarScope.UpdateProgressBar(currentProcessStep++ / maxProcessSteps);

                #endregion

                _logger.Info($"TakeChangesFromAsync(diagramsOnly: {diagramsOnly}) - Before save: {stopwatch.Elapsed.TotalSeconds:0.00}s");

                // This becomes the end of the save range; together with RevisionOfBaseline from
                // the baseline fixes, it bounds the changes SaveAsync passes to the writer.
                Changes.Revision = Facade.ModelView.CurrentRevision;
                // false selects the statistics run, so the writer only gathers statistics.
                await SaveAsync(false).ConfigureAwait(false);

                // currentProcessStep has reached 13 here, so the bar shows completion.
                progressBarScope?.UpdateProgressBar(currentProcessStep / maxProcessSteps);

                #endregion

                #endregion

                _logger.Info($"TakeChangesFromAsync(diagramsOnly: {diagramsOnly}) - After save: {stopwatch.Elapsed.TotalSeconds:0.00}s");
            }
            finally
            {
                // Logs the total elapsed time and hides the bar whether or not a step threw.
                _logger.Info($"TakeChangesFromAsync(diagramsOnly: {diagramsOnly}) - exit ({stopwatch.Elapsed.TotalSeconds:0.00})s");
                progressBarScope?.HideProgressBar();
            }
        });
    }

    /// <summary>
    /// Visits only diagrams (UmlType 200) under the tracker package in _modelView. A diagram still
    /// present in EA is re-added with its Diagram_Type meta tag plus its StereotypeString and
    /// StyleEx tags taken from EA; for example, an extended type "Foo" gives the StyleEx
    /// "MDGDgm=Foo;". A diagram missing from EA is re-added with the deleted-in-EA meta tag.
    /// </summary>
    private void FixBaselineDiagramInfo(IUniqueMintFacade eaFacade)
    {
        // assume all packages and diagrams available in _modelView
        foreach (var element in _modelView.GetAllIdentifiers((Identifier)_trackerPackageGuid)
                     .Select(r =>
                         _modelView.GetObject(r)).Where(r =>
                         (int)r.MetaInfo.GetUmlType() ==
                         200)) // only Umltype for diagrams
        {
            var iObjectFromEAModelView = ((IModelReader)eaFacade.ModelView).GetObject(element.Identifier);
            if (iObjectFromEAModelView != null) // exists in EA
            {
                string diagramType = iObjectFromEAModelView.MetaInfo.GetInfoTag("Diagram_Type");
                string extendedDiagramType = Map.GetExtendedDiagramType(iObjectFromEAModelView);
                string stereotype = iObjectFromEAModelView.GetTagValue("EA Specifics 1.0::StereotypeString", null);
                // The diagram is left alone only when all three values are empty; one non-empty
                // value is enough, and the empty ones are then written as well.
                if (!(string.IsNullOrEmpty(diagramType) && string.IsNullOrEmpty(extendedDiagramType) &&
                      string.IsNullOrEmpty(stereotype)))
                {
                    var additionalTags = new List<IIntermediateTag>
                    {
                        IntermediateTag.Create("EA Specifics 1.0::StereotypeString", stereotype),
                        IntermediateTag.Create("EA Specifics 1.0::StyleEx", "MDGDgm=" + extendedDiagramType + ";")
                    };
                    _modelView.AddObject(new IntermediateObject(element.MetaInfo.WithMetaTag("Diagram_Type", diagramType),
                        element.Identifier, element.PropertyBag.ToArray(),
                        element.Tags.Union(additionalTags).ToArray()));
                }
            }
            else // removed in EA
            {
                _modelView.AddObject(element.WithMetaTagDiagramDeletedInEa());
            }
        }

        // Captured unconditionally, so the baseline revision moves forward even when no diagram
        // was touched.
        Changes.RevisionOfBaseline = _modelView.CurrentRevision;
    }

    /// <summary>
    /// Visits every object under the tracker package that still exists in EA, not only diagrams.
    /// For each property that holds several baseline values, the first baseline value that differs
    /// from EA's current value is written into the baseline object. The baseline revision is
    /// re-captured only if at least one object changed.
    /// </summary>
    private void FixBaselineforMultifieldMappings(IUniqueMintFacade eaFacade)
    {

        bool isFirstChange = false;
        bool isAnyChange = false;

        // assume all packages and diagrams available in _modelView
        var objectsInModelView = _modelView.GetAllIdentifiers((Identifier)_trackerPackageGuid)
            .Select(r => _modelView.GetObject(r));

        foreach (IIntermediateObject modelViewObject in objectsInModelView)
        {
            IIntermediateObject diagramObject = modelViewObject;
            var diagramEAObject = ((IModelReader)eaFacade.ModelView).GetObject(diagramObject.Identifier);
            if (diagramEAObject != null)
            {
                List<string> propertyWithMulitpleValues = MappingOneToMany
                    .ListPropertiesWithMultipleValues(diagramObject).ToList();
                if (propertyWithMulitpleValues.Any())
                {
                    // Reset for each object, so only objects with an actual substitution are
                    // stored back.
                    isFirstChange = false;
                    foreach (var myUmlName in propertyWithMulitpleValues)
                    {
                        PropertyItem.ParseMyUmlName(myUmlName, out bool isTag, out string namespaceOrTagName,
                            out string propertyName);
                        var valueInModel = isTag
                            ? diagramEAObject.GetTagValue(namespaceOrTagName, "")
                            : diagramEAObject.GetPropertyValue(namespaceOrTagName, propertyName, "");

                        // check if multifield mapping value
                        var mulitfieldValueInBaseline =
                            MappingOneToMany.GetValues(diagramObject, myUmlName).FirstOrDefault(r =>
                                valueInModel != r); // should not match
                        // Example: baseline values "A" and "B" with EA value "A" pick "B"; if no
                        // value differs, the result is null and the property is left unchanged.
                        if (mulitfieldValueInBaseline != null)
                        {
                            // diagramObject is reassigned each time, so several substituted
                            // properties build up on one copy before it is stored.
                            diagramObject = isTag
                                ? diagramObject.AddOrUpdateTag(namespaceOrTagName,
                                    mulitfieldValueInBaseline)
                                : diagramObject.AddOrUpdateProperty(namespaceOrTagName, propertyName,
                                    mulitfieldValueInBaseline);
                            isFirstChange = true;
                        }
                    }

                    if (isFirstChange)
                    {
                        _modelView.AddObject(diagramObject);
                        isAnyChange = true;
                    }
                }
            }
        }

        if (isAnyChange)
        {
            Changes.RevisionOfBaseline = _modelView.CurrentRevision;
        }

    }

    private void RemoveIncompleteConnections(IUniqueMintFacade eaFacade)
    {
    }

    protected void WriteDebugInformation(IModelReader reader, string name, bool isExport)
    {
    }

    /// <summary>
    /// Deletes from Facade.ModelView the tracker objects that EA no longer contains. Candidates are
    /// objects whose meta info marks them as originating from EA, plus connections whose owner is
    /// still present in EA. Obsolete items are left out of the candidates and are then handed to
    /// RestoreObsoleteObjects.
    /// </summary>
    private void RemoveObjectsDeletedInEa(IUniqueMintFacade eaFacade)
    {
        // Skip(1) drops the first identifier returned, so that entry is never compared or deleted;
        // the HashSet makes the Contains checks below cheap.
        HashSet<string> idsInEa = eaFacade.ModelView.GetAllIdentifiers((Identifier)_trackerPackageGuid)
            .Skip(1)
            .Select(r => r.Id).ToHashSet();
        IEnumerable<string> idsInTracker = Facade.ModelView.GetAllIdentifiers((Identifier)_trackerPackageGuid)
            .Skip(1)
            .Select(r => r.Id);
        HashSet<string> obsoleteIds = null;
        if (!string.IsNullOrEmpty(_obsoleteItemsObjectGuid))
        {
            obsoleteIds = Facade.ModelView.GetAllIdentifiers((Identifier)_obsoleteItemsObjectGuid)
                .Skip(1)
                .Select(r => r.Id).ToHashSet();
            // Removing obsolete ids from the candidates keeps an obsolete object even when it is
            // missing in EA.
            idsInTracker = idsInTracker.Except(obsoleteIds);
        }

        IEnumerable<string> objectsFromEa = idsInTracker
            .Select(r => ((IModelReader)Facade.ModelView).GetObject((Identifier)r))
            .Where(r => r.MetaInfo.OriginatesFromEa())
            .Select(r => r.Identifier.Id);
        // The two OfType filters keep only objects that are both an IConnection and an
        // IMyUmlElement, so Owner can be read from them.
        IEnumerable<string> connectionsOfEaElements = idsInTracker
            .Select(r => Facade.GetModelObject((Identifier)r))
            .OfType<IConnection>()
            .OfType<IMyUmlElement>()
            .Where(r => idsInEa.Contains((string)r.Owner.Identifier))
            .Select(r => r.Identifier.Id);

        // ToList materialises the lazy query before deleting, because the query reads
        // Facade.ModelView, which this loop modifies.
        foreach (string id in objectsFromEa.Union(connectionsOfEaElements).Except(idsInEa).ToList())
        {
            Facade.ModelView.DeleteObject((Identifier)id);
        }

        // obsoleteIds is null when no obsolete root is configured, and the restore step then
        // returns immediately.
        RestoreObsoleteObjects(eaFacade, idsInEa, obsoleteIds);
    }

    /// <summary>
    /// Obsolete objects that still exist in EA get the restored-obsolete meta tag in the EA view;
    /// for example, obsolete {a, b} and EA {b, c} restore only b.
    /// </summary>
    private void RestoreObsoleteObjects(IUniqueMintFacade eaFacade, HashSet<string> idsInEa, HashSet<string> obsoleteIds)
    {
        if (obsoleteIds == null)
        {
            return;
        }
        foreach (string id in obsoleteIds.Intersect(idsInEa))
        {
            eaFacade.ModelView.AddObject(((IModelReader)eaFacade.ModelView).GetObject((Identifier)id).WithMetaTagRestoredObsolete());
        }
    }

    private void RemoveCreatedObjectsMissingInEa(IUniqueMintFacade eaFacade)
    {
        IEnumerable<string> idsInEa = eaFacade.ModelView.GetAllIdentifiers((Identifier)_trackerPackageGuid)
            .Skip(1)
            .Select(r => r.Id);
        // Only objects whose CreatedByIdentifier meta info is "true" are candidates; other objects
        // missing in EA are untouched. Reading Mapping here makes this step throw if no mapping is
        // loaded.
        var forDeletion = Facade.ModelView.GetAllIdentifiers((Identifier)_trackerPackageGuid)
            .Skip(1)
            .Select(r => r.Id)
            .Select(r => ((IModelReader)Facade.ModelView).GetObject((Identifier)r))
            .Where(IIntermediateObjectIsCreatedByConnectPlugin)
            .Select(r => r.Identifier.Id)
            .Except(idsInEa)
            .ToList();
        foreach (string id in forDeletion)
        {
            Facade.ModelView.DeleteObject((Identifier)id);
        }
    }

    /// <summary>
    /// Compares each tracker diagram with its copy in the baseline view and stores a
    /// _DiagramModified property under the mapping namespace.
    /// </summary>
    private void UpdateDiagramModifiedTag()
    {
        var originalView = Repository.GetView(this.Changes.RevisionOfBaseline);
        var identifiersDiagrams = Facade.ModelView.GetAllIdentifiers((Identifier)_trackerPackageGuid).Select(r => ((IModelReader)Facade.ModelView).GetObject(r)).Where(r => (int)r.MetaInfo.GetUmlType() == 200); // only UmlType for diagrams
        foreach (IIntermediateObject diagram in identifiersDiagrams)
        {
            IIntermediateObject diagramOriginal = originalView.GetObject(diagram.Identifier);
            // Only diagrams that are new since the baseline, or whose baseline copy originates
            // from EA, are updated.
            if (diagramOriginal == null || diagramOriginal.MetaInfo.OriginatesFromEa())
            {
                string modifiedLastAsString = diagramOriginal?.GetPropertyValue("_DiagramModified", Mapping.MappingOptions.MappingNamespace, null) ?? "";
                var modifiedLast = modifiedLastAsString.ToDate();
                var lastModifiedDateTime = GetDiagramModifiedTagFromEaSelection(diagram);
                // Taking the later of the stored and the EA-derived value means the property never
                // moves backwards.
                var propertyValue = lastModifiedDateTime > modifiedLast ? lastModifiedDateTime : modifiedLast;

                // "o" writes the round-trip date and time format.
                Facade.ModelView.AddObject(diagram.AddOrUpdateProperty("_DiagramModified", Mapping.MappingOptions.MappingNamespace, propertyValue.ToString("o")));
            }
        }
    }

    /// <summary>
    /// Starts from the diagram's own ModifiedDate. For each descendant of UmlType 202 it follows
    /// the first Represents reference and takes the latest ModifiedDate of the target element and
    /// all of its descendants.
    /// </summary>
    private DateTime GetDiagramModifiedTagFromEaSelection(IReadOnlyIntermediateObject diagram)
    {
        var lastModified = diagram.GetTagValue("Element Metadata 1.0::ModifiedDate", "").ToDate();
        var descendents = diagram.GetDescendants(Facade.ModelView).Where(r => (int)r.GetUmlType() == 202);
        foreach (var descendant in descendents)
        {
            // Only the first Represents reference counts; when the target object is not found,
            // iElements stays null and that descendant is skipped.
            var identifierElement = Facade.ModelView.GetOutReferences(descendant, "Represents").FirstOrDefault();
            var iElement = ((IModelReader)Facade.ModelView).GetObject(identifierElement);
            var iElements = iElement?.GetDescendantsAndSelf(Facade.ModelView);
            if (iElements != null)
                foreach (var iElementI in iElements)
                {
                    var lastModifiedI = iElementI.GetTagValue("Element Metadata 1.0::ModifiedDate", "").ToDate();
                    if (lastModifiedI > lastModified)
                        lastModified = lastModifiedI;
                }
        }
        return lastModified;
    }

    /// <summary>
    /// For each tracker object found both in the EA view and in Facade.ModelView, replaces the
    /// Stereotype and PrimaryStereotype references in Facade.ModelView with those from the EA view
    /// and copies the StereotypeString tag.
    /// </summary>
    private void AssignStereotypes(IModelView viewForExport)
    {
        // get all UML items of the tracker package
        IEnumerable<Identifier> allTrackerModelObject = Facade.ModelView.GetAllIdentifiers((Identifier)_trackerPackageGuid).Skip(1);
        foreach (Identifier trackerItem in allTrackerModelObject)
        {
            IIntermediateObject modelViewItem = viewForExport.GetObject(trackerItem);
            if (modelViewItem is null)
                continue;
            IIntermediateObject eaItem = ((IModelReader)Facade.ModelView).GetObject(trackerItem);
            if (eaItem is null)
                continue;
            // delete the stereotypes from UM
            Facade.ModelView.DeleteReferences(trackerItem, "Stereotype");
            Facade.ModelView.DeleteReferences(trackerItem, "PrimaryStereotype");

            // find out the stereotypes, these are not from inheritance, they are directly added
            IEnumerable<IntermediateReference> stereotypesEA = viewForExport.GetOutReferences(trackerItem, "Stereotype");
            foreach (IntermediateReference stereotypeEA in stereotypesEA)
            {
                Facade.ModelView.AddReference(trackerItem, "Stereotype", stereotypeEA.Target);
            }

            // find out the primary stereotype to work around an EA bug when sending an element from UM to EA
            IEnumerable<IntermediateReference> primaryStereotypesEA = viewForExport.GetOutReferences(trackerItem, "PrimaryStereotype");
            foreach (IntermediateReference primaryStereotypeEA in primaryStereotypesEA)
            {
                Facade.ModelView.AddReference(trackerItem, "PrimaryStereotype", primaryStereotypeEA.Target);
            }

            // eaItem is read from Facade.ModelView, so the tag is written there; a missing tag
            // writes an empty string.
            string stereotypes = modelViewItem.GetTagValue("EA Specifics 1.0::StereotypeString", "");

            Facade.ModelView.AddObject(eaItem.AddOrUpdateTag("EA Specifics 1.0::StereotypeString", stereotypes));
        }
    }

    private IMyPackage FindProjectPackage(IMyUmlElement element)
    {
        IMyUmlElement current = element;
        while ((current = OwnershipQueries.GetAncestors<IMyPackage>(current).FirstOrDefault()) != null)
        {
            if (!string.IsNullOrEmpty(current.GetTaggedValueByName(EaConnectorTagName.projectId).FirstOrDefault()?.Value))
            {
                return current as IMyPackage;
            }
        }
        return null;
    }

    /// <summary>
    /// Writes a UM::#Type tag on each object in the EA view that has a Classifier or Type reference
    /// whose source and target both exist. The tag is formatted from the target's MyUml Name, its
    /// identifier and the reference group name.
    /// </summary>
    private void CopyOutObjectRefrencesToUM(IModelView viewForExport, IMyPackage UmlPackageWhereToCopy)
    {
        // get all UML items of the package
        IEnumerable<Identifier> allTrackerModelObject = viewForExport.GetAllIdentifiers(UmlPackageWhereToCopy.Identifier);

        // find out the target out references 
        IEnumerable<IntermediateReference> classifierOut = allTrackerModelObject.SelectMany(r => viewForExport.GetOutReferences(r, "Classifier"));
        // Only the first Type reference per object is used; objects without one yield null.
        IEnumerable<IntermediateReference> typeOut = allTrackerModelObject.Select(r => viewForExport.GetOutReferences(r, "Type").FirstOrDefault());

        // Union removes duplicate references, and OfType drops the nulls coming from typeOut.
        foreach (var classifierRef in typeOut.Union(classifierOut).OfType<IntermediateReference>())
        {
            var source = viewForExport.GetObject(classifierRef.Source);
            var target = viewForExport.GetObject(classifierRef.Target);
            if (source != null && target != null)
            {
                var name = target.GetPropertyValue("Name", "MyUml", null);
                viewForExport.AddObject(source.AddOrUpdateTag("UM::#Type", MappingConverter.FormatHashTypeValue(name, target.Identifier, classifierRef.GroupName)));
            }
        }
    }

    /// <summary>
    /// Runs the import integrity check between _modelView and the EA view, then fills each
    /// problem's external id strings through InternalIdToExternal; unmapped GUIDs show the default
    /// external id.
    /// </summary>
    public IEnumerable<ImportIntegrityCheck.ProblemRecord> IntegrityCheck(IUniqueMintFacade eaFacade)
    {
        IEnumerable<ImportIntegrityCheck.ProblemRecord> problems = ImportIntegrityCheck.IntegrityCheck(_modelView, eaFacade.ModelView, _usedMatchingRules, IIntermediateObjectHasExternalTypeTag);
        foreach (ImportIntegrityCheck.ProblemRecord problem in problems)
        {
            problem.ExternalIdString = InternalIdToExternal(problem.Guid).ToInvariantString();
            if (problem is ImportIntegrityCheck.IncorrectOwner incorrectOwner)
            {
                incorrectOwner.OwnerExternalIdString = InternalIdToExternal(incorrectOwner.OwnerGuid).ToInvariantString();
            }
        }
        return problems;
    }

    /// <summary>
    /// Assigns Sort::Ordinal meta tags in _modelView to the owned elements of the tracker package
    /// and of every element below it.
    /// </summary>
    private void AddParentIdentifiersToOrdinal()
    {
        var trackerPackage = Facade.GetModelObject<IMyPackage>((Identifier)_trackerPackageGuid);
        foreach (IMyUmlElement element in OwnershipQueries.GetDescendantsAndSelf(trackerPackage).OfType<IMyUmlElement>())
        {
            SetOrdinalOfOwnedElements(_modelView, element);
        }
    }

    /// <summary>
    /// Diagrams are skipped and connections are excluded. The remaining owned elements are ordered
    /// by GetOrdinalOfElement and then by name, and get consecutive ordinals starting at 0.
    /// </summary>
    private void SetOrdinalOfOwnedElements(IModelView viewForExport, IMyUmlElement element)
    {
        if (element is IMyDiagram)
            return;
        // find their child entries and put them in the tag "Sort::Ordinal"
        var ownedElements = element.OwnedElements
            .Where(r => r is not IConnection);

        // create the ordinal number for the CIO
        var ownedElementIIO = ownedElements.OrderBy(r => GetOrdinalOfElement(viewForExport, r, isEA: true))
                                .ThenBy(r => r.GetSafeName()).Select(r => viewForExport.GetObject(r.Identifier));

        // Example: a package with Pos 3 scores 3 - 20000 = -19997 and a class with Pos 1 scores 1,
        // so under the default sort mode the package gets ordinal 0 and the class gets 1.
        int i = 0;
        foreach (var ownedObject in ownedElementIIO)
        {
            viewForExport.AddObject(ownedObject.WithMetaTag("Sort::Ordinal", i.ToInvariantString()));
            i++;
        }
    }

    /// <summary>
    /// The score is the element's EA Pos tag, plus the type offset when isEA is true; an object
    /// missing from the view scores 0 without any offset.
    /// </summary>
    protected int GetOrdinalOfElement(IModelView viewForExport, IModelObject element, bool isEA)
    {
        int ordinalPos = 0;

        var objectI = viewForExport.GetObject((Identifier)element.Identifier.Id);
        if (objectI != null)
        {
            // A missing tag defaults to "0", and a failed parse leaves ordinalPos at 0 because
            // TryParse sets its out value to 0 on failure.
            _ = int.TryParse(objectI.GetTagValue("EA Specifics 1.0::Pos", "0"), out ordinalPos);
            if (isEA)
            {
                ordinalPos += OrderAccordingObjectTyp(element);
            }
        }
        return ordinalPos;
    }

    /// <summary>
    /// Type offsets that dominate Pos as long as Pos values differ by less than 10000. With the
    /// Sort flag, packages come before diagrams, or diagrams before packages when SortReversely is
    /// also set, and everything else scores 0. Without Sort, the order is packages, diagrams,
    /// others, interfaces, then components.
    /// </summary>
    private int OrderAccordingObjectTyp(IModelObject element)
    {
        SortModeEa sortModeEa = _apiConnector.Settings.SortOptions.GetSortMode();
        if (sortModeEa.HasFlag(SortModeEa.Sort))
        {
            if (sortModeEa.HasFlag(SortModeEa.SortReversely))
            {
                return element switch
                {
                    IMyDiagram _ => -20000,
                    IMyPackage _ => -10000,
                    _ => 0
                };
            }
            return element switch
            {
                IMyPackage _ => -20000,
                IMyDiagram _ => -10000,
                _ => 0
            };
        }
        return element switch
        {
            IMyPackage _ => -20000,
            IMyDiagram _ => -10000,
            IMyInterface _ => 10000,
            IMyComponent _ => 20000,
            _ => 0
        };
    }

    public ExternalSyncResult SynchronisationResult => _apiConnector.SynchronisationResult;

    /// <summary>
    /// The base class is disposed first, then the connector.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        _apiConnector.Dispose();
    }

    private void ReportSaveProgress(string message, long done, long total)
    {
        // A total of zero would divide by zero, so no update is made; otherwise, for example, 50
        // done of 200 shows 0.25.
        if (total > 0)
            _progressBarScope?.UpdateProgressBar(message, (double)done / (double)total);
    }

    /// <summary>
    /// returns true if target doesn't exist in model view
    /// </summary>
    private bool HasTargetDoesNotExistInModelView(IntermediateReference r) =>
        r.GroupName == "ConnectedObject" && _modelView.GetObject(r.Target) == null;

    /// <summary>
    /// The comparison is exact and case-sensitive; only the string "true" counts.
    /// </summary>
    private bool IIntermediateObjectIsCreatedByConnectPlugin(IIntermediateObject r) =>
        r.MetaInfo.GetInfoTag(Mapping.MappingOptions.CreatedByIdentifier) == "true";

    /// <summary>
    /// Used as the predicate in IntegrityCheck; an empty or missing external-type info tag returns
    /// false.
    /// </summary>
    private bool IIntermediateObjectHasExternalTypeTag(IReadOnlyIntermediateObject r)
    {
        return !string.IsNullOrEmpty(r.MetaInfo.GetInfoTag(Mapping.MappingOptions.ExternalTypeTag));
    }
}

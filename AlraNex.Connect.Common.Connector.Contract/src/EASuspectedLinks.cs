/*
 * Flags model elements whose linked items changed in an external model by giving them a
 * stereotype. DetectModifiedItems diffs the facade's model against an external model view and
 * returns the identifiers of changed items. MarkInReferencesAsSuspected takes those identifiers,
 * finds the references that target them, and passes the sources of those references to
 * MarkAsSuspected. GetExistingSuspectedReferences reads the same stereotype back. All four share
 * one facade and its model view.
 */
using MelteBex.DataModels.MyUml.Uml2;
using MelteBex.DataModels.MyUml.Uml2.Classes;
using MelteBex.UniqueMint;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Extensions;
using MelteBex.UniqueMint.Facade;
using MelteBex.UniqueMint.Tools;
using NLog;

namespace AlraNex.Connect.Common.Connector.Contract;

public class EASuspectedLinks
{
    protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Used both to find and to add the stereotype, so the lookup and the marking agree only while
    /// both use this exact string.
    /// </summary>
    private const string suspectedStereotypeName = "AlraNex Connect::suspected";

    private readonly string eaTrackerPackageGuid;
    private readonly string externalIdName;
    private readonly IUniqueMintFacade eaFacade;

    public EASuspectedLinks(string eaTrackerPackageGuid, IUniqueMintFacade eaFacade, string externalIdTag)
    {
        this.eaTrackerPackageGuid = eaTrackerPackageGuid;
        this.eaFacade = eaFacade;
        externalIdName = externalIdTag;
    }

    /// <summary>
    /// Gets the Ids of all model objects having a suspected stereotype
    /// </summary>
    /// <returns>Ids of all model objects having a suspected stereotype</returns>
    public IEnumerable<string> GetExistingSuspectedReferences()
    {
        // This LINQ query is deferred, so it reads the cache each time the caller enumerates it,
        // not when this method runs.
        var existingSuspectedObjectIds = eaFacade.ModelView.CachedElements()
            .OfType<IIntermediateObject>()
            .Where(a => a.HasStereotype(eaFacade.ModelView, suspectedStereotypeName)).Select(a => a.Identifier.Id);
        return existingSuspectedObjectIds;
    }

    /// <summary>
    /// Compare unique mint model with the external one to find modified items
    /// </summary>
    /// <returns>Ids of all detected modified items</returns>
    public IEnumerable<string> DetectModifiedItems(IModelView externalModelView)
    {
        var allowedEaTables = new List<string> { "t_package", "t_object", "t_attribute", "t_operation", "t_diagram" };

        // Each external element is looked up in the facade's model by identifier. Elements missing
        // there, the tracker package, and rows from other tables drop out, so only items present
        // in both models are compared.
        var extModelObjects = externalModelView.CachedElements()
            .OfType<IIntermediateObject>().Select(a => eaFacade.ModelView.GetObject(a.Identifier))
            .Where(a => a != null && !a.Identifier.Id.Equals(eaTrackerPackageGuid) && allowedEaTables.Contains(a.MetaInfo.GetInfoTag("EaTable"))).Select(a => a.Identifier).ToHashSet();
        var diff = DiffGenerator.Compare(extModelObjects, eaFacade.ModelView, externalModelView,
            property => true,
            tag => !tag.Name.Equals("EA Specifics 1.0::StereotypeString"),
            null,
            null);
        // Each key of the diff entries is one differing object, reduced to its Id string.
        var modifiedItems = diff.Entries.Keys.Select(a => a.Id).ToList();
        return modifiedItems;
    }

    private bool HasExternalIdTag(IReadOnlyIntermediateObject intermediateObject)
    {
        // Exact, case-sensitive match on the tag name.
        return intermediateObject.Tags.Any(tag => tag.Name.Equals(externalIdName));
    }

    /// <summary>
    /// Detects the references which are pointing to items which were detected as modified and mark them as suspected
    /// </summary>
    public void MarkInReferencesAsSuspected(IEnumerable<string> itemGuidsToUpdate,IMyPackage eaTrackerPackage)
    {
        var allowedEaTables = new List<string> { "t_package", "t_object" };
        var itemsToUpdate = itemGuidsToUpdate?.ToList();
        if (itemsToUpdate is null || !itemsToUpdate.Any()) return;
        // Owners eligible for marking: package or object rows with no external id tag.
        var eaModelObjects = eaFacade.ModelView.CachedElements()
            .OfType<IIntermediateObject>().Select(a => eaFacade.ModelView.GetObject(a.Identifier))
            .Where(a => a != null && allowedEaTables.Contains(a.MetaInfo.GetInfoTag("EaTable")) && !HasExternalIdTag(a)).Select(a => a.Identifier).ToHashSet();
        foreach (var guid in itemsToUpdate)
        {
            // A reference counts only if its source resolves to a named element whose owner is in
            // that set. A source that does not resolve yields null, which the set never contains.
            var inReferencesOfToBeUpdated = eaFacade.ModelView.GetInReferences(guid, "Target")
                .Where(a => eaModelObjects.Contains(eaFacade.GetModelObject<IMyNamedElement>(a.Source.Id)?.Owner.Identifier)).Select(a => a.Source.Id);
            // The query above is deferred, so it runs inside MarkAsSuspected.
            MarkAsSuspected(inReferencesOfToBeUpdated);
        }
    }

    /// <summary>
    /// Marks the specified model objects as suspected
    /// </summary>
    public void MarkAsSuspected(IEnumerable<string> toBeMarkedElementIds)
    {
        if (toBeMarkedElementIds is null) return;
        var toBeMarked = toBeMarkedElementIds.Select(a => eaFacade.GetModelObject<IMyNamedElement>(a));

        foreach (var e in toBeMarked)
        {
            // The ordinal check keeps an already marked element from getting the stereotype twice.
            if (!e.HasStereotype(suspectedStereotypeName, StringComparison.Ordinal))
            {
                try
                {
                    e.AddStereotype(suspectedStereotypeName);
                }
                catch
                {
                    // A failure is logged and the loop goes on with the next element.
                    _logger.Error($"Unable to set suspected stereotype to connector {e.Identifier}");
                }
            }
        }
    }
}

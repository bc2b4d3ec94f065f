/*
 * Finds elements and connectors under a tracker package that no longer exist in an external model
 * and marks them with the "AlraNex Connect::deleted" stereotype. It also removes that stereotype
 * from marked ones that have reappeared externally. Detection compares identifier sets from
 * eaTrackerPackage with those on the external side and stores the differences in fields that the
 * Mark methods then use. MarkDeletedItems runs its own detection, but DetectDeletedConnectors must
 * be called before MarkDeletedConnectors, or both connector sets are still empty and nothing
 * changes. Stereotype changes go through eaFacade, including direct edits of the
 * primary-stereotype reference and the stereotype-string tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelteBex.DataModels.MyUml.Uml2;
using MelteBex.DataModels.MyUml.Uml2.Classes;
using MelteBex.DataModels.MyUml.Uml2.CommonBehaviors;
using MelteBex.DataModels.MyUml.Uml2.ICommonalities;
using MelteBex.DataModels.MyUml.Uml2.Profiles;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.DataModels.UniqueMint.MetaData.BuiltInQueries;
using MelteBex.DataModels.UniqueMint.MetaData.Facade;
using MelteBex.UniqueMint;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Extensions;
using MelteBex.UniqueMint.Facade;
using NLog;
using AlraNex.Connect.Common.Connector.Contract.Extension;

namespace AlraNex.Connect.Common.Connector.Contract
{
    public class ExternallyDeletedObjects
    {
        protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private const string deletedStereotype = "AlraNex Connect::deleted";

        private readonly IUniqueMintFacade eaFacade;
        private readonly IUniqueMintFacade externalFacade;
        private readonly IMyPackage eaTrackerPackage;
        private readonly IMyPackage externalTrackerPackage;
        private readonly string externalIdTag;

        /// <summary>
        /// Item detection only considers objects whose EaTable info tag names one of these tables;
        /// connectors are not filtered by table.
        /// </summary>
        private static readonly HashSet<string> _eaTables = new()
        {
            "t_package", "t_object", "t_attribute", "t_operation", "t_diagram"
        };

        /// <summary>
        /// Filled by DetectDeletedConnectors with connectors that already carry the deleted
        /// stereotype but exist externally again, so MarkDeletedConnectors can clear their
        /// stereotype.
        /// </summary>
        private IEnumerable<string> externallyDeletedConnectorGuids = Enumerable.Empty<string>();
        public HashSet<string> DeletedConnectorGuids { get; private set; } = new();

        /// <summary>
        /// Filled by DetectDeletedItems with already-marked elements found externally again, so
        /// MarkDeletedItems can clear their stereotype.
        /// </summary>
        private IEnumerable<string> externallyDeletedItemGuids = Enumerable.Empty<string>();
        public HashSet<string> DeletedItemGuids { get; private set; } = new();

        public ExternallyDeletedObjects(IUniqueMintFacade eaFacade, IUniqueMintFacade externalFacade, IMyPackage eaTrackerPackage,
            IMyPackage externalTrackerPackage, string externalIdTag)
        {
            this.eaFacade = eaFacade;
            this.externalFacade = externalFacade;
            this.eaTrackerPackage = eaTrackerPackage;
            this.externalTrackerPackage = externalTrackerPackage;
            this.externalIdTag = externalIdTag;
        }

        public void MarkDeletedConnectors()
        {
            SetStereotype(DeletedConnectorGuids);
            RemoveStereotype(externallyDeletedConnectorGuids);
        }

        public void MarkDeletedItems()
        {
            DetectDeletedItems();
            SetStereotype(DeletedItemGuids);
            RemoveStereotype(externallyDeletedItemGuids);
        }

        /// <summary>
        /// DeletedConnectorGuids is the difference of EA and external connector ids; for example,
        /// EA {a, b, c} and external {b} gives {a, c}.
        /// </summary>
        public void DetectDeletedConnectors()
        {
            // Only connectors whose owner and far end both carry externalIdTag take part, so
            // connectors touching untracked elements are never marked as deleted.
            var eaConnectors = eaTrackerPackage.GetDescendants().OfType<IConnectable>().SelectMany(c => c.Outgoings)
                .OfType<IMyNamedConnectorBase>().Where(a => IsNamedConnectorInDeletedPackage(a));
            var externalConnectors = externalTrackerPackage.GetDescendants().OfType<IConnectable>().SelectMany(c => c.Outgoings)
                .OfType<IMyNamedConnectorBase>();
            var eaConnectorGuids = eaConnectors.Select(c => c.Identifier.Id).ToHashSet();
            var externalConnectorGuids = externalConnectors.Select(c => c.Identifier.Id).ToHashSet();
            this.DeletedConnectorGuids = eaConnectorGuids.Except(externalConnectorGuids).ToHashSet();
            // This query does not apply the tracked-ends filter, so any marked connector whose id
            // exists externally is collected for un-marking.
            this.externallyDeletedConnectorGuids = eaTrackerPackage.GetDescendants().OfType<IConnectable>().SelectMany(c => c.Outgoings)
                .OfType<IMyNamedConnectorBase>()
                .Where(a => a.HasStereotype(deletedStereotype) && externalConnectorGuids.Contains(a.Identifier.Id)).Select(c => c.Identifier.Id).ToHashSet();
        }

        /// <summary>
        /// A null element counts as not tracked, which lets callers pass unresolved ends directly.
        /// </summary>
        bool IsObjectInDeletedPackage(IMyUmlElement element)
        {
            return element != null && element.HasTaggedValue(externalIdTag);
        }

        bool IsNamedConnectorInDeletedPackage(IMyNamedConnectorBase connector)
        {
            if (connector is IMyNamedElement element && IsObjectInDeletedPackage(element.Owner))
            {
                // Picks the first end not attached to the owner; if every end attaches to the
                // owner, or there are no ends, the result is null and the connector is rejected.
                var connectedElement = connector.OwnedEnds.FirstOrDefault(a => a.ConnectedElement != element.Owner);
                return IsObjectInDeletedPackage(connectedElement?.ConnectedElement as IMyNamedElement);
            }
            return false;
        }

        void DetectDeletedItems()
        {
            // The tracker package's own id is excluded from the external id set.
            var externalItemGuids = externalFacade.ModelView.CachedElements().OfType<IIntermediateObject>()
                .Where(a => a != null && !a.Identifier.Id.Equals((string)eaTrackerPackage.Identifier))
                .Select(a => a.Identifier.Id).ToHashSet();

            // Elements that already carry the stereotype are skipped so they are not marked twice.
            // The rest must resolve to an intermediate object from a listed table, have a uri or
            // externalIdTag tag (matched case-insensitively) and be absent externally.
            this.DeletedItemGuids = eaTrackerPackage.GetDescendants<IMyUmlElement>().Where(a => !a.HasStereotype(deletedStereotype))
                .Select(a => eaFacade.ModelView.GetObject((Identifier)a.Identifier.Id))
                .Where(a => a != null && _eaTables.Contains(a.MetaInfo.GetInfoTag("EaTable"))
                    && (a.TagExists("uri", StringComparer.OrdinalIgnoreCase) || a.TagExists(externalIdTag, StringComparer.OrdinalIgnoreCase))
                    && !externalItemGuids.Contains(a.Identifier.Id))
                .Select(a => a.Identifier.Id).ToHashSet();

            this.externallyDeletedItemGuids = eaTrackerPackage.GetDescendants<IMyUmlElement>()
                .Where(a => a.HasStereotype(deletedStereotype) && externalItemGuids.Contains((string)a.Identifier)).Select(a => a.Identifier.Id).ToHashSet();
        }

        /// <summary>
        /// Adds the stereotype only where it is missing. If the element then has more than one
        /// stereotype, the deleted stereotype is made primary: the PrimaryStereotype reference is
        /// replaced, the StereotypeString tag is set, and the object is written back with
        /// AddObject.
        /// </summary>
        void SetStereotype(IEnumerable<string> objectGuids)
        {
            foreach (var objectGuid in objectGuids)
            {
                var modelObject = eaFacade.GetModelObject(objectGuid) as IMyNamedElement;

                if (!modelObject.HasStereotype(deletedStereotype))
                {
                    try
                    {
                        modelObject.AddStereotype(deletedStereotype);
                        if (modelObject.Stereotypes.Count() > 1)
                        {
                            var first = modelObject.Stereotypes.FirstOrDefault(a => a.QualifiedName.Equals(deletedStereotype));
                            var intermediate = eaFacade.ModelView.GetObject(objectGuid);
                            if (intermediate != null)
                            {
                                eaFacade.ModelView.DeleteReferences(objectGuid, "PrimaryStereotype");
                                eaFacade.ModelView.AddReference(objectGuid, "PrimaryStereotype", first.Identifier);
                                intermediate = intermediate.AddOrUpdateTag("EA Specifics 1.0::StereotypeString", deletedStereotype);
                                eaFacade.ModelView.AddObject(intermediate);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // A failure on one element is logged, and the loop continues with the next
                        // id.
                        _logger.Error($"Unable to set stereotype '{deletedStereotype}' on connector {modelObject.Identifier}");
                    }
                }
            }
        }

        /// <summary>
        /// Removes the deleted stereotype only from elements that carry it. If exactly one
        /// stereotype remains and the stereotype string is "requirement", the primary reference is
        /// dropped and the stereotype-string tag is blanked. Any tag whose value is the deleted
        /// stereotype name is also removed before the object is written back.
        /// </summary>
        void RemoveStereotype(IEnumerable<string> objectGuids)
        {
            foreach (var objectGuid in objectGuids)
            {
                var modelObject = eaFacade.GetModelObject<IMyNamedElement>(objectGuid);
                var stereotype = modelObject.Stereotypes.FirstOrDefault(a => a.QualifiedName.Equals(deletedStereotype));

                if (stereotype != null)
                {
                    modelObject.RemoveStereotype(stereotype);
                    if (modelObject.Stereotypes.Count() == 1 && modelObject.StereotypeString.Equals("requirement"))
                    {
                        eaFacade.ModelView.DeleteReferences(objectGuid, "PrimaryStereotype");
                        var intermediate = eaFacade.ModelView.GetObject(objectGuid);
                        // Each tag call returns the object to keep, so its result is reassigned
                        // and that result is what AddObject stores.
                        intermediate = intermediate.AddOrUpdateTag("EA Specifics 1.0::StereotypeString", "");
                        var tagToDelete = intermediate.Tags.FirstOrDefault(a => a.Value.Equals(deletedStereotype));
                        if (tagToDelete != null)
                        {
                            intermediate = intermediate.DeleteTags(tagToDelete.Name);
                        }
                        eaFacade.ModelView.AddObject(intermediate);
                    }
                }
            }
        }
    }
}

/*
 * Adds diagram edges for connectors that appear in the external tracker package but not in the
 * internal one. FindNewExternalConnectors must run first, because it fills the list that
 * CreateNewDiagramLinks reads. CreateNewDiagramLinks then groups those connectors by owning
 * element. It finds each far-end element and looks for every diagram that shows both the owner and
 * that far-end element as nodes. On each such diagram it adds a graph edge for any connector
 * between the two that has none yet.
 */
using MelteBex.DataModels.MyUml.DiagramInterchange;
using MelteBex.DataModels.MyUml.Uml2;
using MelteBex.DataModels.MyUml.Uml2.Classes;
using MelteBex.DataModels.MyUml.Uml2.CommonBehaviors;
using MelteBex.DataModels.MyUml.Uml2.Components;
using MelteBex.DataModels.MyUml.Uml2.ICommonalities;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.DataModels.UniqueMint.MetaData.BuiltInQueries;
using MelteBex.DataModels.UniqueMint.MetaData.Facade;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Facade;
using NLog;
using System.Diagnostics;

namespace AlraNex.Connect.Common.Connector.Contract
{
    public class EADiagramWrapper
    {
        /// <summary>
        /// First input to GuidGenerator when building identifiers for new graph edges.
        /// </summary>
        private const string UID_HELPER_STRING_CONNECTOR = "{45C2E093-6FC8-4729-8D7A-6DCB5EE199ED}";

        protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Stays empty until FindNewExternalConnectors runs, so CreateNewDiagramLinks does nothing
        /// useful before then.
        /// </summary>
        private List<IMyNamedConnectorBase> _newConnectorsInPackages = new List<IMyNamedConnectorBase>();
        /// <summary>
        /// Gets the ids of connectors that exist in the external tracker package but not in the ea tracker package
        /// </summary>
        public HashSet<string> NewConnectors => _newConnectorsInPackages.Select(c => c.Identifier.Id).ToHashSet();

        private IMyPackage _internalTrackerPackage;
        private IMyPackage _externalTrackerPackage;
        public EADiagramWrapper(IMyPackage eaTrackerPackage, IMyPackage externalTrackerPackage)
        {
            _internalTrackerPackage = eaTrackerPackage;
            _externalTrackerPackage = externalTrackerPackage;
        }

        public void FindNewExternalConnectors()
        {
            // Gathers the outgoing named connectors of every connectable descendant of the
            // external package.
            var allConnector = _externalTrackerPackage.GetDescendants().OfType<IConnectable>().SelectMany(c => c.Outgoings).OfType<IMyNamedConnectorBase>().ToList();
            var allOurConnectors = _internalTrackerPackage.GetDescendants().OfType<IConnectable>().SelectMany(c => c.Outgoings).OfType<IMyNamedConnectorBase>().ToList();

            // Except keeps external connectors absent from the internal list under the connectors'
            // own equality, and also drops duplicates.
            _newConnectorsInPackages = allConnector.Except(allOurConnectors).ToList();
        }

        public void CreateNewDiagramLinks()
        {
            _logger.Info($"CreateNewDiagramLinks() - entering...");
            var stopWatch = Stopwatch.StartNew();
            try
            {
                // The facade comes from the internal package and is used for every later model
                // lookup and creation.
                var facade = _internalTrackerPackage.OwningFacade as IUniqueMintFacade;

                _logger.Info($"CreateNewDiagramLinks() - Count of connectors in synced package: {_newConnectorsInPackages.Count} ");

                // Searches diagrams across the whole model, not only the tracker packages,
                // skipping domain model diagrams and any named "LostAndFound".
                var alldiagrams = facade.GetRootModelObjects()
                                        .OfType<IMyNamedElement>()
                                        .SelectMany(package => package.GetDescendants())
                                        .OfType<IMyDiagram>()
                                        .Where(diagram => diagram.DiagramType != DiagramTypes.DomainModelDiagram && !diagram.Name.Equals("LostAndFound") )
                                        .ToList();
                // Returning here still runs the finally block, so the exit time is logged.
                if (alldiagrams.Count == 0)
                {
                    _logger.Info($"CreateNewDiagramLinks() - no diagrams found.");
                    return;
                }

                // Owner identifiers, so each source element is processed once even when it owns
                // several new connectors.
                var uniqueCsourceClassesDictionary = _newConnectorsInPackages.Select(c => c.Owner.Identifier).Distinct().ToList();
                _logger.Info($"CreateNewDiagramLinks() - Count of connector source elements in synced package: {uniqueCsourceClassesDictionary.Count}");
                _logger.Info($"CreateNewDiagramLinks() - Count of diagrams in EA model: {alldiagrams.Count}");


                foreach (var uniqueCsourceClasses in uniqueCsourceClassesDictionary)
                {
                    CreateLinksForConnectorsOnDiagram(facade, _newConnectorsInPackages, alldiagrams, (string) uniqueCsourceClasses);
                }
            }
            catch (Exception e)
            {
                // Logs with elapsed time and rethrows with the original stack, leaving handling to
                // the caller.
                _logger.Error(e, $"CreateNewDiagramLinks() - error ({stopWatch.Elapsed.TotalSeconds:0.0}s)");
                throw;
            }
            finally
            {
                _logger.Info($"CreateNewDiagramLinks() - exit ({stopWatch.Elapsed.TotalSeconds:0.0}s)");
            }
        }

        private static void CreateLinksForConnectorsOnDiagram(IUniqueMintFacade facade, List<IMyNamedConnectorBase> allConnectors, List<IMyDiagram> alldiagrams, string csourceClassUid)
        {
            var connectorsWithSameCsourceClass = allConnectors.Where(x => x.Owner.Identifier.Equals((Identifier) csourceClassUid)).Distinct().ToList();
            // These "diagramUid" values are identifiers of connector far-end elements, not
            // diagrams. A null far end yields a null entry.
            var diagramUids = connectorsWithSameCsourceClass.Select(x => GetElementAtBaseSidePoint(x)?.Identifier).Distinct().ToList();
            foreach (var diagramUid in diagramUids)
            {
                CreateLinksOnDiagramForConnectorWithSameCsourceClass(facade, alldiagrams, csourceClassUid, (string) diagramUid);
            }
        }

        private static void CreateLinksOnDiagramForConnectorWithSameCsourceClass(IUniqueMintFacade facade, List<IMyDiagram> alldiagrams, string csourceClassUid, string diagramUid)
        {
            // Keeps a diagram only if it has a node for the source element and also a node for the
            // far-end element. For example, a diagram showing class A and class B qualifies for a
            // connector from A to B, while one showing only A does not.
            var alldiagramsWithSameUid = alldiagrams.Where(x => x.GraphNodes.Any(y => y.Element.Identifier.Equals((Identifier) csourceClassUid)
                                                                                      && x.GraphNodes.Any(z => z.Element.Identifier.Equals((Identifier) diagramUid)))).ToList();

            foreach (var diagram in alldiagramsWithSameUid)
            {
                CreateLinkOnThiDiagram(facade, csourceClassUid, diagramUid, diagram);
            }
        }

        private static void CreateLinkOnThiDiagram(IUniqueMintFacade facade, string csourceClassUid, string diagramUid,
            IMyDiagram diagramWithSourceClass)
        {
            // Takes all outgoing connectors of the source element that reach this far end, not
            // only the new ones. Existing connectors between the pair can also get edges here.
            foreach (var allLinksWithSourceClassInThisDiagram in
                     from connect in
                         ((IConnectable)(facade.GetModelObject((Identifier) csourceClassUid) as IMyNamedElement)).Outgoings.OfType<IMyNamedConnectorBase>()
                     where GetElementAtBaseSidePoint(connect)?.Identifier.Equals((Identifier) diagramUid) == true
                     select connect)
            {
                var graphedge = diagramWithSourceClass.GraphEdges.FirstOrDefault(x => x.Element.Identifier.Equals(allLinksWithSourceClassInThisDiagram.Identifier));
                // Skips connectors already drawn on this diagram, so repeated runs do not add a
                // second edge for the same connector.
                if (graphedge == null)
                {
                    _logger.Debug($"Create diagramlink on diagram '{diagramWithSourceClass.Identifier}' for connector '{allLinksWithSourceClassInThisDiagram.Identifier}'");
                    CreateGraphEdgeOnDiagram(diagramWithSourceClass, allLinksWithSourceClassInThisDiagram);
                }
            }
        }

        /// <summary>
        /// Returns the connector end that is not its owner. A connector whose ends all equal the
        /// owner gives null.
        /// </summary>
        private static IMyNamedElement? GetElementAtBaseSidePoint(IMyNamedConnectorBase connector)
        {
            IMyNamedElement? result;
            switch (connector)
            {
                case IMyRelationship myr:
                    // For relationships, the first related named element whose identifier differs
                    // from the relationship's owner.
                    result = myr.RelatedElements.OfType<IMyNamedElement>().FirstOrDefault(x => !x.Identifier.Equals(((IModelObject)((IMyUmlElement)myr).Owner).Identifier));
                    break;
                case IMyConnector connector1:
                    // For connectors, the first connected element on an owned end that differs
                    // from the connector's owner.
                    result = connector1.OwnedEnds.Select(conn => conn.ConnectedElement).OfType<IMyNamedElement>().FirstOrDefault(x => !x.Identifier.Equals(((IModelObject)((IMyUmlElement)connector1).Owner).Identifier));
                    break;
                default:
                    result = null;
                    break;
            }
            return result;
        }

        private static IMyGraphEdge CreateGraphEdgeOnDiagram(IMyDiagram diagramWithSourceClass, IMyNamedConnectorBase myNamedConnectorBase)
        {
            // Builds the new edge identifier from the helper string plus the diagram and connector
            // identifiers.
            var newgraphuid = GuidGenerator.GetGuid(new string[]
            {
                UID_HELPER_STRING_CONNECTOR,
                (string) diagramWithSourceClass.Identifier,
                (string) myNamedConnectorBase.Identifier
            });
            // Creates the edge under the diagram's identifier through the connector's facade, then
            // sets its owner and the connector it draws.
            var result = myNamedConnectorBase.OwningFacade.CreateNewModelObject<IMyGraphEdge>(diagramWithSourceClass.Identifier, (Identifier) newgraphuid);
            result.Owner = diagramWithSourceClass;
            result.Element = myNamedConnectorBase;
            return result;
        }
    }
}

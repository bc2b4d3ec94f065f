namespace AlraNex.Connect.Common.Connector.Contract;

using AlraNex.Connect.Common.ApiConnector;
using MelteBex.DataModels.MyUml.Uml2;
using MelteBex.DataModels.MyUml.Uml2.Classes;
using MelteBex.DataModels.MyUml.Uml2.ICommonalities;
using MelteBex.DataModels.UniqueMint.MetaData;
using MelteBex.DataModels.UniqueMint.MetaData.BuiltInQueries;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint.Facade;

public abstract partial class ExternalWrapper<TExternalId>
{
    /// <summary>
    /// Only the tracker package's subtree is copied to the external view, so a connection in it whose source or target lies
    /// outside would point at nothing there. Such an end is pointed at the external GUID of its element instead
    /// ("guid >> projectId >> location", <see cref="ReferenceTargetExternalGuid"/>): the project comes from the nearest package
    /// with a project id, the location from the nearest package that has one. Ends in no such package stay as they are.
    /// </summary>
    private void PrepareTrackerElements(IModelView eaModelView, IMyPackage trackerPackage)
    {
        if (trackerPackage.OwningFacade is not IUniqueMintFacade eaFacade)
        {
            return;
        }

        var inTracker = eaModelView.GetAllIdentifiers(trackerPackage.Identifier).ToHashSet();
        foreach (var connection in inTracker.Select(eaFacade.GetModelObject).OfType<IConnection>().ToList())
        {
            foreach (var groupName in new[] { "Source", "Target" })
            {
                var end = eaModelView.GetOutReferences(connection.Identifier, groupName).FirstOrDefault();
                if (end?.Target == null || inTracker.Contains(end.Target) || end.Target.Id.Contains(ReferenceTargetExternalGuid.Separator))
                {
                    continue;
                }

                var endElement = eaFacade.GetModelObject(end.Target) as IMyUmlElement;
                var projectId = FindProjectPackage(endElement)?.GetTaggedValueByName(EaConnectorTagName.projectId).FirstOrDefault()?.Value;
                var location = OwnershipQueries.GetAncestors<IMyPackage>(endElement).Select(GetLocationTagValue).FirstOrDefault(l => !string.IsNullOrEmpty(l));
                if (string.IsNullOrEmpty(projectId) && string.IsNullOrEmpty(location))
                {
                    continue;
                }

                eaModelView.DeleteReferences(connection.Identifier, groupName);
                eaModelView.AddReference(connection.Identifier, groupName, (Identifier)ReferenceTargetExternalGuid.Format(end.Target.Id, projectId, location));
            }
        }
    }
}

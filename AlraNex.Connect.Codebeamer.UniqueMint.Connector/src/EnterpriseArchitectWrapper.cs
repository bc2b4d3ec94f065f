/*
 * Wraps the model that holds the tracker package and, during migration, moves identifiers between
 * external and internal ids. Migrate visits every non-comment object in post-order. An object
 * whose id parses as an integer gets the internal id from the tracker wrapper and keeps its old
 * number in the cb_id tag. Every other object, except the tracker package itself, gets cb_id from
 * its external id when one exists. Base migration then runs.
 */
using AlraNex.Connect.Common.Connector.Contract;
using MelteBex.UniqueMint.Contracts;
using MelteBex.UniqueMint;
using MelteBex.UniqueMint.Extensions;
using MelteBex.UniqueMint.Contracts.Extensions;
using AlraNex.Connect.Common.Settings;
using MelteBex.DataModels.MyUml.Uml2;

namespace AlraNex.Connect.Codebeamer.UniqueMint.Connector;

public class EnterpriseArchitectWrapper : EnterpriseArchitectWrapperBase<int>
{
	const string CbIdTag = "cb_id";
	/// <summary>
	/// The "cb_id" passed as the external id tag is the same name that CbIdTag writes in Migrate.
	/// </summary>
	public EnterpriseArchitectWrapper(string connectionString, string trackerPackageGuid, IFlagSetting flagSetting = null, IExtendedProgressBarScope progressBarScope = null, CancellationToken cancellationToken = default) : base(
		connectionString,
		trackerPackageGuid,
		nonEaApplicationName: "CreatedByCodeBeamerConversion",
		externalTypeMetaTag: "CbType",
		externalIdTag: "cb_id",
		flagSetting, progressBarScope, cancellationToken)
	{ }

	public override void Migrate(IExternalWrapper<int> mapperWrapper)
	{
		// The objects are collected into a list before the loop, which then adds objects to the
		// same view.
		foreach (var currentObject in _modelView.CachedElementsPostorder().OfType<IIntermediateObject>().Where(a => a.GetUmlType() != AllUmlTypes.Comment).ToList())
		{
			var guid = currentObject.Identifier;
			var idString = guid.Id;
			// For example, id "123" is replaced by its internal id with cb_id set to "123", and an
			// id starting with "{" goes to the else branch.
			if (!idString.StartsWith('{') && int.TryParse(idString, out var externalId))
			{
				var internalId = mapperWrapper.ExternalIdToInternal(externalId);
				var renamedObject = currentObject.ReplaceIdentifier(_modelView, internalId);
				if (renamedObject != null)
				{
					_modelView.AddObject(renamedObject.AddOrUpdateTag(CbIdTag, guid.Id));
				}
			}
			else if (currentObject.Identifier.Id != _trackerPackageGuid) //this item must be newly added to UM, we need to add the tag
			{
				//the id is now the internal id
				var externalIdAsInteger = mapperWrapper.InternalIdToExternal(currentObject.Identifier.Id);
				// -1 is the wrapper's "no external id" value; otherwise the cb_id tag is added
				// or refreshed.
				if (externalIdAsInteger != -1)
				{
					_modelView.AddObject(currentObject.AddOrUpdateTag(CbIdTag, externalIdAsInteger.ToInvariantString()));
				}
			}
		}

		base.Migrate(mapperWrapper);
	}
}

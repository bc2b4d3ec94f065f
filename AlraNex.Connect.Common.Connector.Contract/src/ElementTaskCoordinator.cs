/*
 * Changes how update tasks are built when source and target objects come from different "EaTable"
 * info tags. Instead of an in-place update, the target is removed and the source recreated. When
 * the tags match, the base coordinator builds the tasks as usual.
 */
using System.Collections.Generic;
internal class ElementTaskCoordinator : MelteBex.UniqueMint.Adapter.ReadEaDB.TransactionBuilder.EaDbTransactionCoordinator
{
	public ElementTaskCoordinator(MelteBex.UniqueMint.Contracts.ModelReaders.IModelReader sourceModel, MelteBex.UniqueMint.Contracts.ModelReaders.IModelReader targetModel, MelteBex.UniqueMint.Adapter.ReadEaDB.UmlEaDbWriter pwriter) : base(sourceModel, targetModel, pwriter)
	{
	}

	protected override System.Collections.Generic.IEnumerable<MelteBex.UniqueMint.Contracts.IWriteTask> GetUpdateTasks(
	  MelteBex.UniqueMint.Contracts.IIntermediateObject source,
	  IEnumerable<MelteBex.UniqueMint.Contracts.IntermediateProperty> equalPropertySource,
	  List<MelteBex.UniqueMint.Contracts.IntermediateReference> nonEqualReferencesInSource,
	  MelteBex.DataModels.UniqueMint.MetaData.Identifier sourceId,
	  HashSet<MelteBex.UniqueMint.Contracts.IntermediateReference> targetReferencesOnly,
	  MelteBex.UniqueMint.Contracts.IIntermediateObject target,
	  HashSet<MelteBex.UniqueMint.Contracts.IntermediateReference> sourceReferencesOnly,
	  MelteBex.DataModels.UniqueMint.MetaData.Identifier targetId)
	{
		// A matching table tag keeps the base update path; any difference falls through to a
		// delete plus create.
		if (target.MetaInfo.GetInfoTag("EaTable") == source.MetaInfo.GetInfoTag("EaTable"))
		{
			return base.GetUpdateTasks(source, equalPropertySource, nonEqualReferencesInSource, sourceId, targetReferencesOnly, target, sourceReferencesOnly, targetId);
		}
		// The delete task takes the target's identity and metadata with sourceReferencesOnly and
		// targetId. The create task takes the source's with targetReferencesOnly and sourceId,
		// matching the order the arguments arrive in.
		var t1 = new MelteBex.UniqueMint.Adapters.ElementWriteTask(MelteBex.UniqueMint.Contracts.Adapters.TaskType.DeleteObject, (target).Identifier, target.MetaInfo, target, sourceReferencesOnly, targetId);
		var t2 = new MelteBex.UniqueMint.Adapters.ElementWriteTask(MelteBex.UniqueMint.Contracts.Adapters.TaskType.CreateObject, (source).Identifier, source.MetaInfo, source, targetReferencesOnly, sourceId);

		// The delete task is listed before the create task.
		return [t1, t2];
	}

}

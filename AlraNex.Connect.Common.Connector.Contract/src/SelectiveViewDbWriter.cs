/*
 * Writes the difference between two repository revisions to the database. Save builds a read-only
 * selective view at each revision and diffs them for changed identifiers. It adds the identifiers
 * held by LostAndFound, then turns each view into a model reader through the supplied function. An
 * ElementTaskCoordinator then writes tasks for those ids through this writer. Equal revisions end
 * early with an empty set.
 */
using Microsoft.Extensions.Logging;

using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

internal class SelectiveViewDbWriter : MelteBex.UniqueMint.Adapter.ReadEaDB.UmlEaDbWriter
{
	/// <summary>
	/// The logger is created under the EaDbWriterBase category, so these messages appear alongside
	/// the base writer's.
	/// </summary>
	private static readonly ILogger Logger = MelteBex.UniqueMint.Logging.LogManager.CreateLogger<MelteBex.UniqueMint.Adapter.ReadEaDB.EaDbWriterBase>();
	/// <summary>
	/// The same function goes to the base constructor. A copy is kept here so Save can wrap its own
	/// views.
	/// </summary>
	private readonly Func<MelteBex.UniqueMint.Contracts.ModelReaders.IModelReader, MelteBex.UniqueMint.Contracts.ModelReaders.IModelReader> _readOnlyProvideFunction;

	public SelectiveViewDbWriter(string filePath, DbConnection pconnection, Func<MelteBex.UniqueMint.Contracts.ModelReaders.IModelReader, MelteBex.UniqueMint.Contracts.ModelReaders.IModelReader> readOnlyProvideFunction, ConfirmChangesHandler pconfirmChangesHandler) : base(filePath, pconnection, readOnlyProvideFunction, pconfirmChangesHandler)
	{
		_readOnlyProvideFunction = readOnlyProvideFunction;
	}

	public override System.Collections.Generic.ISet<MelteBex.DataModels.UniqueMint.MetaData.Identifier> Save(MelteBex.UniqueMint.Contracts.IIntermediateRepository i, MelteBex.UniqueMint.Contracts.ObjectId fromRev, MelteBex.UniqueMint.Contracts.ObjectId toRev, MelteBex.UniqueMint.Contracts.SaveOptions options)
	{
		// Identical revisions have no difference, so no views are built and nothing is written.
		if (fromRev == toRev)
		{
			return new HashSet<MelteBex.DataModels.UniqueMint.MetaData.Identifier>();
		}
		Logger.LogDebug("Loading from selctive 'from' view");
		var view_from = new MelteBex.UniqueMint.ModelViews.ReadOnlySelectiveView(i, fromRev, MelteBex.UniqueMint.Contracts.ReferenceConstraints.Default);
		Logger.LogDebug("Loading from selctive 'to' view");
		var view_to = new MelteBex.UniqueMint.ModelViews.ReadOnlySelectiveView(i, toRev, MelteBex.UniqueMint.Contracts.ReferenceConstraints.Default);
		Logger.LogDebug("creating repo diff.");
		var ids = i.Diff(view_from, view_to);
		// Identifiers held by LostAndFound are written even when the diff doesn't list them. Ids
		// already present collapse in the set.
		ids.UnionWith(MelteBex.UniqueMint.LostAndFound.Instance.Identifiers);
		Logger.LogDebug("creating convert factories");
		// The 'from' reader is passed as the coordinator's source model and the 'to' reader as its
		// target.
		MelteBex.UniqueMint.Contracts.ModelReaders.IModelReader f = _readOnlyProvideFunction(view_from);
		MelteBex.UniqueMint.Contracts.ModelReaders.IModelReader t = _readOnlyProvideFunction(view_to);
		Logger.LogDebug("starting trasaction coordinator.");
		// Passing this writer means every task the coordinator builds is written through this
		// instance.
		var tbuilder = new ElementTaskCoordinator(f, t, this);
		Logger.LogDebug("writing trasactions.");
		HandleAllConnectors(ids, f, t);
		// The returned set is whatever the coordinator's Write reports for these ids and options.
		return tbuilder.Write(ids, options);
	}
	private void HandleAllConnectors(IEnumerable<MelteBex.DataModels.UniqueMint.MetaData.Identifier> ids, MelteBex.UniqueMint.Contracts.ModelReaders.IModelReader f, MelteBex.UniqueMint.Contracts.ModelReaders.IModelReader t)
	{
	}
}

/*
 * Groups element identifiers by kind of change, alongside diagram changes and two revision ids. It
 * derives totals that fold the marked-deleted and new-connector sets into the update, create and
 * delete counts, which ToString reports.
 */
using AlraNex.Connect.Common.ApiConnector.Contract;
using MelteBex.UniqueMint.Contracts;

using System.Collections.Generic;
using System.Linq;

namespace AlraNex.Connect.Common.Connector.Contract;

public class Changes
{
	public HashSet<string> Updated { get; set; } = new HashSet<string>();

	public HashSet<string> Created { get; set; } = new HashSet<string>();

	public HashSet<string> Deleted { get; set; } = new HashSet<string>();

	public HashSet<string> MarkedDeleted { get; set; } = new HashSet<string>();

	private HashSet<string> _newConnectors = new HashSet<string>();
	public HashSet<string> NewConnectors { get { return _newConnectors; } set { _newConnectors = value; } }

	/// <summary>
	/// Identifiers also marked deleted don't count as updates: Updated {a,b} with MarkedDeleted {b}
	/// gives 1.
	/// </summary>
	public int UpdateCount => Updated.Except(MarkedDeleted).Count();

	/// <summary>
	/// The union counts an id in both sets once: Created {a} with NewConnectors {a,c} gives 2.
	/// </summary>
	public int CreateCount => Created.Union(NewConnectors).Count();

	public int DeleteCount => Deleted.Union(MarkedDeleted).Count();

	private IDiagramChanges _diagrams = new DiagramChanges();

	public IDiagramChanges Diagrams { get { return _diagrams; } set { _diagrams = value; } }


	private ObjectId revision;
	public ObjectId Revision { get => revision; set => revision = value; }

	private ObjectId revisionOfBaseline;
	public ObjectId RevisionOfBaseline
	{
		get => revisionOfBaseline; set => revisionOfBaseline = value;
	}

	public override string ToString()
	{
		return $"C:{CreateCount};U:{UpdateCount};D:{DeleteCount}";
	}
}

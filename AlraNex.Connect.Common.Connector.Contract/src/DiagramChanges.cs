/*
 * Holds identifiers of created, updated and deleted diagrams. HasChanges is true when any of the
 * three sets is non-empty.
 */
using AlraNex.Connect.Common.ApiConnector.Contract;

using System.Collections.Generic;
using System.Linq;

namespace AlraNex.Connect.Common.Connector.Contract;

public class DiagramChanges : IDiagramChanges
{
	public bool HasChanges => Created.Any() || Updated.Any() || Deleted.Any();


	public HashSet<string> Created { get; set; } = new HashSet<string>();
	public HashSet<string> Updated { get; set; } = new HashSet<string>();
	public HashSet<string> Deleted { get; set; } = new HashSet<string>();

	public override string ToString()
	{
		// string.Join over a single count just yields its text, so two created, none updated and
		// one deleted gives "Cd:2;Ud:0;Dd:1".
		return string.Format("Cd:{0};Ud:{1};Dd:{2}", string.Join(",", Created.Count), string.Join(",", Updated.Count), string.Join(",", Deleted.Count));
	}
}

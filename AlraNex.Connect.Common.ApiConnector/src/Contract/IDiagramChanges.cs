/*
 * Groups diagram changes into created, updated and deleted string sets, with a HasChanges flag.
 */
using System.Collections.Generic;

namespace AlraNex.Connect.Common.ApiConnector.Contract
{
	public interface IDiagramChanges
	{
		bool HasChanges { get; }

		HashSet<string> Created { get; set; }

		HashSet<string> Updated { get; set; }

		HashSet<string> Deleted { get; set; }
	}
}

/*
 * Holds an error message and a resource URI as two settable string properties.
 */
namespace AlraNex.Connect.Codebeamer.UniqueMint.Adapter.ApiConnector
{
	public class ApiExceptionInfo
	{
		public string message{ get; set; }
		public string resourceUri{ get; set; }
	}
}

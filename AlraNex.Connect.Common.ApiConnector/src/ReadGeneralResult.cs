/*
 * Read result for no particular item: only message and outcome are set; guid and type stay empty.
 */
using AlraNex.Connect.Common.ApiConnector.Models;

namespace AlraNex.Connect.Common.ApiConnector;
public class ReadGeneralResult<T>(string message, SyncResult result) : SyncItemResult<T>(string.Empty, string.Empty, message, SyncOperation.Read, result)
{

    public override string ToString() => $"{Result} - {Operation}: {OperationMessage}";
}

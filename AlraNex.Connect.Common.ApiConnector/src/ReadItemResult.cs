/*
 * Read result identified by URI; id is the default of T, and name, guid, type and message are
 * empty.
 */
using AlraNex.Connect.Common.ApiConnector.Models;

namespace AlraNex.Connect.Common.ApiConnector;
public class ReadItemResult<T> : SyncItemResult<T>
{
    public ReadItemResult(string uri, SyncResult result) : base(default(T)!, string.Empty, string.Empty, string.Empty, SyncOperation.Read, result)
    {
        Uri = uri;
    }

    public override string ToString() => $"{Result} - {Operation} [{Uri}]";
}

namespace AlraNex.Connect.Contract;

public abstract partial class DirectServerConnection<TApiConnector, TExternalId>
{
    /// <summary>
    /// Disposes the connector once; lookups running meanwhile end quietly (see CheckIfExportFieldsExistsAsync).
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (_disposed)
            return;
        _disposed = true;
        if (disposing)
            _apiConnector.Dispose();
    }
}

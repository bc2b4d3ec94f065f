/*
 * Base for server connections that hand credential checks and guid lookups to an API connector,
 * while subclasses supply the server's item types and item URLs. The export-field check compares a
 * mapping with those item types. Lookup failures come back as a result tuple rather than as
 * exceptions.
 */
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.Authentication.Contracts;
using AlraNex.Connect.Common.Mapping;
using NLog;

namespace AlraNex.Connect.Contract;

public abstract partial class DirectServerConnection<TApiConnector, TExternalId>(TApiConnector apiConnector, IAuthenticationProvider authProvider)
    : IDirectServerConnection<TExternalId>
    where TApiConnector : IApiConnector<TExternalId>
{
    protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();
    public TApiConnector ApiConnector => _apiConnector;
    /// <summary>
    /// Read by the exception filter in CheckIfExportFieldsExistsAsync.
    /// </summary>
    protected bool _disposed = false;
    /// <summary>
    /// A null connector or provider fails at construction, not on first use.
    /// </summary>
    protected readonly TApiConnector _apiConnector = apiConnector ?? throw new ArgumentNullException(nameof(apiConnector));
    protected readonly IAuthenticationProvider _authProvider = authProvider ?? throw new ArgumentNullException(nameof(authProvider));

    public async Task<ValidationResult> ValidateCredentialsAsync()
    {
        return await _apiConnector.ValidateCredentialsAsync();
    }

    protected abstract Task<IReadOnlyDictionary<string, IItemType<TExternalId>>> GetServerItemTypesAsync();

    public async Task<MissingExportFieldType[]> CheckIfExportFieldsExistsAsync(Map mapping)
    {
        ArgumentNullException.ThrowIfNull(mapping, nameof(mapping));
        // Errors raised after disposal are swallowed and yield an empty array; any other error
        // propagates to the caller.
        try
        {
            return mapping.ValidateMappedExportFieldTypes(await GetServerItemTypesAsync());
        }
        catch when (_disposed)
        {
        }
        return [];
    }

    public async Task<(bool Success, TExternalId ExternalId, string ErrorMessage)> FindExternalIdAsync(string referenceTargetGuid, CancellationToken cancellationToken = default)
    {
        try
        {
            // A guid the server does not know is no error: its id (the default, or the connector's "not found") is returned for
            // the caller to judge.
            var externalId = await _apiConnector.FindItemExternalIdByGuidAsync(referenceTargetGuid, cancellationToken);
            return (true, externalId, string.Empty);
        }
        catch (Exception ex)
        {
            // Any failure, cancellation included, is logged with the guid and reported as Success
            // false with the exception message.
            _logger.Error(ex, "FindExternalIdAsync(" + referenceTargetGuid + ") - error");
            return (false, default!, ex.Message);
        }
    }

    public abstract string GetExternalItemUrl(string projectId, TExternalId externalId);

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}

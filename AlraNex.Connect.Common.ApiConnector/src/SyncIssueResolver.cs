/*
 * Answers each duplicate-GUID query with one fixed yes/no choice set at construction, logging the
 * GUID and the clashing item ids before returning it.
 */
using NLog;

namespace AlraNex.Connect.Common.ApiConnector;

public class SyncIssueResolver<TExternalId> : ISyncIssueResolver<TExternalId>
{
    protected static readonly NLog.Logger _logger = LogManager.GetCurrentClassLogger();
    readonly bool _continueOnDuplicate;

    public SyncIssueResolver(bool continueOnDuplicate)
    {
        _continueOnDuplicate = continueOnDuplicate;
    }

    public bool ContinueOnDuplicateGuids(string eaGuid, TExternalId[] existingIds)
    {
        // Each id is written using its ToString.
        _logger.Info($"ContinueOnDuplicateGuids() - Duplicate GUID '{eaGuid}' found on following item ids: {string.Join(", ", existingIds)} - Continue: {_continueOnDuplicate}");
        return _continueOnDuplicate;
    }
}

/*
 * Resolves a guid to an external id and builds an item URL from a project id and an external id.
 */
namespace AlraNex.Connect.Contract;

public interface IItemLookupService<TExternalId>
{
    public Task<(bool Success, TExternalId ExternalId, string ErrorMessage)> FindExternalIdAsync(string eaGuid, CancellationToken cancellationToken = default);
    public string GetExternalItemUrl(string projectId, TExternalId externalId);
}

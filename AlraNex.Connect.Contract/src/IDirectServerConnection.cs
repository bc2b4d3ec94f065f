/*
 * Combines item lookup, credential validation and disposal with a check of a mapping's export
 * fields against the server.
 */
using AlraNex.Connect.Common.Mapping;

namespace AlraNex.Connect.Contract;

public interface IDirectServerConnection<TExternalId>: IItemLookupService<TExternalId>, IServerValidation, IDisposable
{
    public Task<MissingExportFieldType[]> CheckIfExportFieldsExistsAsync(Map mapping);
}

/*
 * Asynchronously validates credentials against a server, returning a ValidationResult.
 */
using AlraNex.Connect.Common.ApiConnector;

namespace AlraNex.Connect.Contract;

public interface IServerValidation
{
    public Task<ValidationResult> ValidateCredentialsAsync();
}

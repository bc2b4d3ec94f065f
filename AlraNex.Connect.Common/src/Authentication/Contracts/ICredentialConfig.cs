/*
 * Base for credential settings; Reset returns them to their starting values.
 */
namespace AlraNex.Connect.Common.Authentication.Contracts;

public interface ICredentialConfig
{
    void Reset();
}

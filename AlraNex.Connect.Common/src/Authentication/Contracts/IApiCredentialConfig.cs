/*
 * Client id and secret pair, read-only here and replaced together through Set.
 */
namespace AlraNex.Connect.Common.Authentication.Contracts;

public interface IApiCredentialConfig : ICredentialConfig
{
    string ClientId { get; }

    string ClientSecret { get; }

    void Set(string clientId, string clientSecret);
}

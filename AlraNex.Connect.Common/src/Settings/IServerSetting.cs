/*
 * Declares a persisted server entry. Only Id, ServerUrl, Alias, AuthenticationType,
 * CredentialManagerId, DisableSslValidation and Timeout have setters; the OpenID Connect
 * configuration changes only through SetOpenIdConfig, and UseOpenIdConnect and both credential
 * configurations are read-only.
 */
using System;
using AlraNex.Connect.Common.Authentication;
using AlraNex.Connect.Common.Authentication.Contracts;

namespace AlraNex.Connect.Common.Settings;

/// <summary>
/// A persisted server entry: address, login kind and the credentials the authentication is built from.
/// </summary>
public interface IServerSetting
{
    string Id { get; set; }

    string ServerUrl { get; set; }

    string Alias { get; set; }

    AuthenticationType AuthenticationType { get; set; }

    bool UseOpenIdConnect { get; }

    IOpenIdConnectConfig OpenIdConnect { get; }

    IUserNameConfig UsernameCredentials { get; }

    IUserNameConfig AccessTokenCredentials { get; }

    string CredentialManagerId { get; set; }

    bool DisableSslValidation { get; set; }

    TimeSpan Timeout { get; set; }

    void SetCredentialManagerId();

    void SetOpenIdConfig(IOpenIdConnectConfig openIdConnectConfig);

    IServerAuthentication GetAuthentication();
}

/*
 * Operations for OpenID Connect logins: look up a client id for a server URL, which can be null;
 * settle the endpoint URLs of given settings; obtain or refresh tokens, each wrapped in an
 * OperationResultItem; and read endpoints from a well-known discovery document URL.
 */
using AlraNex.Connect.Common.Authentication.Configurations;
using AlraNex.Connect.Common.Authentication.OpenIdConnect;
using AlraNex.Connect.Common.Net;

namespace AlraNex.Connect.Common.Authentication.Contracts;

public interface IOpenIdConnectService
{
    Task<string?> GetClientIdAsync(
        string codebeamerUrl, CancellationToken cancellationToken = default);

    Task EnsureEndpointUrlsAsync(IOpenIdConnectConfig settings, CancellationToken cancellationToken = default);

    Task<OperationResultItem<AccessTokenConfig>> GetAccessTokenResponseAsync(
        IOpenIdConnectConfig settings, CancellationToken cancellationToken = default);

    Task<OperationResultItem<AccessTokenConfig>> RefreshTokenResponseAsync(
        IOpenIdConnectConfig config, string refreshToken, CancellationToken cancellationToken = default);

    Task<OperationResultItem<WellknownConfiguration>> ResolveEndpointsFromWellKnowConfigurationAsync(
        string wellKnownEndpointUrl, CancellationToken token = default);
}

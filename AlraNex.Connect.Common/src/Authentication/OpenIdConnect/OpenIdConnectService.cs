/*
 * Runs an OAuth authorization-code sign-in through the user's system browser, then exchanges or
 * refreshes tokens at the provider's token endpoint. GetAccessTokenResponseAsync and
 * RefreshTokenResponseAsync each start by calling EnsureEndpointUrlsAsync. That method fills
 * missing authorization and token URLs on the caller's settings object from the discovery document
 * that ResolveEndpointsFromWellKnowConfigurationAsync fetches. The sign-in builds an authorize URL
 * with a fresh state value, lets SystemBrowser catch the loopback redirect, checks the returned
 * code and state, then posts the code. GetClientIdAsync is separate: it follows at most two
 * redirects by hand to read a client_id from a Location header. Most failures are logged and
 * returned as error results, but EnsureEndpointUrlsAsync and a null or empty discovery URL throw.
 */
using AlraNex.Connect.Common.Authentication.Configurations;
using AlraNex.Connect.Common.Authentication.Contracts;
using AlraNex.Connect.Common.Net;
using Duende.IdentityModel;
using Duende.IdentityModel.Client;
using Duende.IdentityModel.OidcClient.Browser;
using Flurl;
using Flurl.Http;
using NLog;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using AlraNex.Connect.Common.Extensions;

namespace AlraNex.Connect.Common.Authentication.OpenIdConnect;

/// <summary>
/// OpenId Connect Service
/// </summary>
public class OpenIdConnectService : IOpenIdConnectService
{
    internal const string REDIRECT_URI = "http://localhost";

    /// <summary>
    /// One NLog logger shared by all instances of this class.
    /// </summary>
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Gets the client id from the redirected URL
    /// </summary>
    /// <param name="redirectUrl"></param>
    /// <param name="cancellationToken"></param>
    /// <returns>client id, or an empty string if none was found</returns>
    public async Task<string> GetClientIdAsync(string redirectUrl, CancellationToken cancellationToken = default)
    {
        _logger.Debug("Get client id from redirected url.");
        // Empty string is the "not found" answer on every failure path, including caught
        // exceptions.
        var notFoundClientId = "";
        try
        {
            // First hop: a GET with auto-redirect disabled, so the response's own Location header
            // can be inspected.
            var redirectedUrlObject = await GetRedirectedUrlAsync(redirectUrl, cancellationToken);
            if (redirectedUrlObject.ContainsClientId)
            {
                _logger.Debug($"Extracted client id: {redirectedUrlObject.ClientId}.");
                return redirectedUrlObject.ClientId;
            }

            // An empty request URI means the first response had no Location header, so there is
            // nothing to follow.
            if (string.IsNullOrEmpty(redirectedUrlObject.RequestUriString))
            {
                return notFoundClientId;
            }

            // A Location header may be relative, so it is resolved against the URI actually
            // requested. For example, request host/a with Location "/b" resolves to host/b.
            var baseUrl = new Uri(redirectedUrlObject.RequestUriString);
            var nextRedirectUrl = new Uri(baseUrl, redirectedUrlObject.HeaderLocationString).ToString();
            _logger.Debug($"No client id found. Trying next redirected url from {nextRedirectUrl}.");

            // Only one further hop is tried; a client_id that only appears after a third redirect
            // is not found.
            redirectedUrlObject = await GetRedirectedUrlAsync(nextRedirectUrl, cancellationToken);
            if (redirectedUrlObject.ContainsClientId)
            {
                _logger.Debug($"Extracted client id: {redirectedUrlObject.ClientId}.");
                return redirectedUrlObject.ClientId;
            }
        }
        catch (Exception ex)
        {
            // Any exception is swallowed here, including network failures, a malformed URI in the
            // Uri constructor, or one thrown while parsing the Location in
            // RedirectUrlObject.Create.
            _logger.Error(ex, "Error getting client id.");
        }

        _logger.Debug("No client id found. Giving up.");
        return notFoundClientId;
    }

    /// <summary>
    /// Ensures that the authorization and token endpoint urls are set
    /// </summary>
    /// <returns></returns>
    public async Task EnsureEndpointUrlsAsync(IOpenIdConnectConfig settings, CancellationToken cancellationToken = default)
    {
        // settings is dereferenced before the try block, so a null settings argument throws
        // NullReferenceException to the caller.
        _logger.Info($"EnsureEndpointUrlsAsync({settings.WellKnownEndpointUrl}) - entering...");
        try
        {
            // The discovery URL is required even when both endpoint URLs are already set.
            if (string.IsNullOrEmpty(settings.WellKnownEndpointUrl))
            {
                throw new AuthenticationException("WellKnownEndpointUrl is not set");
            }

            // Check if AuthorizationEndpointUrl or TokenEndpointUrl are missing and try to resolve them from 'well know endpoint url'.
            if (string.IsNullOrEmpty(settings.AuthorizationEndpointUrl) || string.IsNullOrEmpty(settings.TokenEndpointUrl))
            {
                if (!string.IsNullOrEmpty(settings.WellKnownEndpointUrl))
                {
                    _logger.Info("Endpoint urls are empty. Trying to get them from well know configuration.");
                    // Fetches the discovery document; failures come back as an error result, not
                    // an exception.
                    var wellknownEndpointItem = await ResolveEndpointsFromWellKnowConfigurationAsync(settings.WellKnownEndpointUrl, cancellationToken);
                    // A failed fetch is turned into an AuthenticationException that carries the
                    // result's error message.
                    if (!wellknownEndpointItem.IsSuccess)
                    {
                        throw new AuthenticationException(wellknownEndpointItem.ErrorMessage);
                    }

                    // Writes into the caller's settings object, so later calls with the same
                    // object skip the discovery request. Both discovered URLs are passed, even
                    // when only one of them was missing.
                    settings.SetAuthenticationUrls(wellknownEndpointItem.Item.AuthorizationEndpoint, wellknownEndpointItem.Item.TokenEndpoint);
                    _logger.Info($"EnsureEndpointUrlsAsync({settings.WellKnownEndpointUrl}) - AuthorizationEndpointUrl: {settings.AuthorizationEndpointUrl}");
                    _logger.Info($"EnsureEndpointUrlsAsync({settings.WellKnownEndpointUrl}) - TokenEndpointUrl: {settings.TokenEndpointUrl}");
                }
            }
        }
        finally
        {
            // Runs on the throwing paths too, so every entry log has a matching exit log.
            _logger.Info($"EnsureEndpointUrlsAsync({settings.WellKnownEndpointUrl}) - exit.");
        }
    }

    /// <summary>
    /// Resolves the get endpoint urls from well know configuration
    /// </summary>
    /// <param name="wellKnownEndpointUrl">The well known endpoint URL.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException">wellKnownEndpointUrl</exception>
    public async Task<OperationResultItem<WellknownConfiguration>> ResolveEndpointsFromWellKnowConfigurationAsync(string wellKnownEndpointUrl, CancellationToken cancellationToken = default)
    {
        _logger.Info($"ResolveEndpointsFromWellKnowConfigurationAsync('{wellKnownEndpointUrl}') - entering...");
        // This check sits outside the try block, so a null or empty URL throws to the caller
        // instead of becoming an error result.
        ArgumentException.ThrowIfNullOrEmpty(wellKnownEndpointUrl);
        try
        {
            // Flurl GETs the URL and deserializes the JSON body into WellknownConfiguration. Flurl
            // throws on non-success status codes by default, so those end in the catch below.
            var configurationResponse = await wellKnownEndpointUrl.GetJsonAsync<WellknownConfiguration>(cancellationToken: cancellationToken);
            return OperationResultItem<WellknownConfiguration>.Success(configurationResponse);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"ResolveEndpointsFromWellKnowConfigurationAsync('{wellKnownEndpointUrl}') - errror getting configuration.");
            // The exception is wrapped in the result; EnsureEndpointUrlsAsync rethrows its message
            // as AuthenticationException.
            return OperationResultItem<WellknownConfiguration>.Error(ex);
        }
        finally
        {
            _logger.Info($"ResolveEndpointsFromWellKnowConfigurationAsync('{wellKnownEndpointUrl}') - exit.");
        }
    }

    /// <summary>
    /// Gets the access token response.
    /// </summary>
    /// <param name="settings">The settings.</param>
    /// <param name="cancellationToken"></param>
    /// <returns>Access Token Response</returns>
    public async Task<OperationResultItem<AccessTokenConfig>> GetAccessTokenResponseAsync(IOpenIdConnectConfig settings, CancellationToken cancellationToken = default)
    {
        _logger.Info($"GetAccessTokenResponseAsync({settings.ClientId}) - entering...");
        try
        {
            // May throw AuthenticationException; the catch below converts that into an error
            // result.
            await EnsureEndpointUrlsAsync(settings);

            // Constructing the browser fixes the port now: RedirectPort if set, otherwise a free
            // loopback port. This lets the redirect URI be built before the browser opens.
            var browser = new SystemBrowser(settings.RedirectPort, settings.RedirectWaitTimeout);
            var redirectUri = $"{REDIRECT_URI}:{browser.Port}";

            // These checks come after endpoint resolution, so a missing client id or scope still
            // costs a discovery request when the endpoint URLs are empty.
            if (string.IsNullOrWhiteSpace(settings.ClientId))
            {
                _logger.Warn("Cannot get access token. Client id is missing.");
                return OperationResultItem<AccessTokenConfig>.Error("Client id is missing");
            }

            if (string.IsNullOrWhiteSpace(settings.ConfiguredScope))
            {
                _logger.Warn("Cannot get access token. Scope is missing.");
                return OperationResultItem<AccessTokenConfig>.Error("Scope is missing");
            }

            _logger.Info($"GetAccessTokenResponseAsync({settings.ClientId}) - {nameof(settings.ConfiguredScope)}: {settings.ConfiguredScope}");
            _logger.Info($"GetAccessTokenResponseAsync({settings.ClientId}) - {{{nameof(redirectUri)}: {redirectUri}");

            // Generate request URL
            var state = Guid.NewGuid().ToString();
            // Query parameters: response_type=code, client_id, scope, redirect_uri, a nonce taken
            // from the current tick count, and the random state GUID.
            var authorizationUrl = settings.AuthorizationEndpointUrl
                .SetQueryParam(OidcConstants.AuthorizeRequest.ResponseType, OidcConstants.ResponseTypes.Code, false, NullValueHandling.Remove)
                .SetQueryParam(OidcConstants.AuthorizeRequest.ClientId, settings.ClientId, false, NullValueHandling.Remove)
                .SetQueryParam(OidcConstants.AuthorizeRequest.Scope, settings.ConfiguredScope, false, NullValueHandling.Remove)
                .SetQueryParam(OidcConstants.AuthorizeRequest.RedirectUri, redirectUri, false, NullValueHandling.Remove)
                .SetQueryParam(OidcConstants.AuthorizeRequest.Nonce, DateTime.Now.Ticks, NullValueHandling.Remove)
                .SetQueryParam(OidcConstants.AuthorizeRequest.State, state, false, NullValueHandling.Remove);

            // Open browser with Idp authentication
            _logger.Info($"GetAccessTokenResponseAsync({settings.ClientId}) - invoking system browser to navigate to '{authorizationUrl}'");
            var options = new BrowserOptions(authorizationUrl, redirectUri);
            // Waits until the loopback listener gets the redirect, or until the wait times out or
            // is cancelled.
            var result = await browser.InvokeAsync(options, cancellationToken);
            // Timeout, cancellation and empty callbacks all arrive here as non-success results
            // carrying the browser's error text.
            if (result.ResultType != BrowserResultType.Success)
            {
                _logger.Error($"GetAccessTokenResponseAsync({settings.ClientId}) - error requesting Authorization Token: {result.Error}");
                return OperationResultItem<AccessTokenConfig>.Error(result.Error);
            }

            // Extract code from response
            _logger.Info($"GetAccessTokenResponseAsync({settings.ClientId}) - authentication successful, now extract authorization code");
            // Parses the callback response as query parameters to get code and state.
            var responseCodeState = ExtractCodeAndState(result.Response);
            // Item1 is the Success flag: false when either code or state was absent.
            if (!responseCodeState.Item1)
            {
                _logger.Error($"GetAccessTokenResponseAsync({settings.ClientId}) - Extracting authorization code query parameter from redirectUri '{redirectUri}' failed ('{result.Response}').");
                return OperationResultItem<AccessTokenConfig>.Error("Extracting authorization code from redirectUri failed.");
            }

            // The returned state must equal the GUID sent above. On a mismatch the callback is
            // rejected and the code is never exchanged.
            if (!responseCodeState.State.Equals(state))
            {
                _logger.Error($"GetAccessTokenResponseAsync({settings.ClientId}) - state query parameter send to '{redirectUri}' is not the same we used on authentication request ({authorizationUrl}).");
                return OperationResultItem<AccessTokenConfig>.Error($"State code provided via '{redirectUri}' is not the same.");
            }

            // Request access and refresh token via back channel
            _logger.Debug($"Creating HTTP Client.");
            // A fresh HttpClient that follows redirects for the back-channel token call.
            var client = GetHttpClient();

            _logger.Debug($"Requesting Authorization Token with parameters: Address {settings.TokenEndpointUrl} - ClientId: {settings.ClientId} - redirectUri: {redirectUri}");
            _logger.Info($"GetAccessTokenResponseAsync({settings.ClientId}) - request tokens using authorization code");
            // RedirectUri must be the exact value used in the authorize request, port included,
            // for the provider to accept the code.
            var request = new AuthorizationCodeTokenRequest
            {
                Address = settings.TokenEndpointUrl,
                ClientId = settings.ClientId,
                ClientSecret = settings.ClientSecret,
                Code = responseCodeState.Code,
                RedirectUri = redirectUri,
                GrantType = OidcConstants.StandardScopes.OfflineAccess
            };

            // Only HTTP 200 counts as success, as in RefreshTokenResponseAsync; any other status
            // returns the token endpoint's error text.
            var response = await client.RequestAuthorizationCodeTokenAsync(request);
            _logger.Debug($"Response HTTP Code: {response.HttpStatusCode} - HTTP Response: {response.HttpResponse} - Http Error: {response.Error} - Error Reason: {response.HttpErrorReason} - Error Description: {response.ErrorDescription}");
            if (response.HttpStatusCode != System.Net.HttpStatusCode.OK)
            {
                return OperationResultItem<AccessTokenConfig>.Error(response.Error);
            }

            // AccessTokenConfig is built directly from the token endpoint response.
            return OperationResultItem<AccessTokenConfig>.Success(new AccessTokenConfig(response));
        }
        catch (Exception ex)
        {
            // Any exception, including an AuthenticationException from endpoint resolution,
            // becomes an error result.
            _logger.Error(ex, $"GetAccessTokenResponseAsync({settings.ClientId}) - general error.");
            return OperationResultItem<AccessTokenConfig>.Error(ex);
        }
        finally
        {
            _logger.Info($"GetAccessTokenResponseAsync({settings.ClientId}) - exit.");
        }
    }

    /// <summary>
    /// Refreshes the approval token response.
    /// </summary>
    /// <param name="config">The configuration.</param>
    /// <param name="refreshToken">The refresh token.</param>
    /// <param name="cancellationToken"></param>
    /// <returns>Refresh Token Response</returns>
    public async Task<OperationResultItem<AccessTokenConfig>> RefreshTokenResponseAsync(IOpenIdConnectConfig config, string refreshToken, CancellationToken cancellationToken = default)
    {
        _logger.Info($"RefreshTokenResponseAsync({config.ClientId}) - entering...");
        try
        {
            // Resolves endpoints the same way as the sign-in; no browser is involved in a refresh.
            await EnsureEndpointUrlsAsync(config);

            var client = GetHttpClient();
            var request = new RefreshTokenRequest
            {
                Address = config.TokenEndpointUrl,
                ClientId = config.ClientId,
                ClientSecret = config.ClientSecret,
                RefreshToken = refreshToken,
                Scope = config.ConfiguredScope
            };
            _logger.Debug($"Request refresh token: Address: {config.TokenEndpointUrl} - ClientId: {config.ClientId}");
            _logger.Info($"GetAccessTokenResponseAsync({config.ClientId}) - request tokens using refresh token");
            // Unlike the authorization-code request, this call passes the cancellation token
            // through.
            var response = await client.RequestRefreshTokenAsync(request, cancellationToken);
            _logger.Debug($"Response HTTP Code: {response.HttpStatusCode} - HTTP Response: {response.HttpResponse} - Http Error: {response.Error} - Error Reason: {response.HttpErrorReason} - Error Description: {response.ErrorDescription}");
            // Only HTTP 200 counts as success; any other status returns the token endpoint's error
            // text.
            if (response.HttpStatusCode == System.Net.HttpStatusCode.OK)
            {
                return OperationResultItem<AccessTokenConfig>.Success(new AccessTokenConfig(response));
            }

            return OperationResultItem<AccessTokenConfig>.Error(response.Error);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"RefreshTokenResponseAsync({config.ClientId}) - error.");
            return OperationResultItem<AccessTokenConfig>.Error(ex);
        }
        finally
        {
            _logger.Info($"RefreshTokenResponseAsync({config.ClientId}) - exit.");
        }
    }


    /// <summary>
    /// Gets the HTTP client.
    /// </summary>
    /// <param name="allowRedirect">if set to <c>true</c> [allow redirect].</param>
    /// <returns></returns>
    private HttpClient GetHttpClient(bool allowRedirect = true)
    {
        // Redirects are followed by default; GetRedirectedUrlAsync turns this off to read Location
        // headers itself.
        return new HttpClient(
            new HttpClientHandler
            {
                AllowAutoRedirect = allowRedirect
            });
    }

    /// <summary>
    /// Extracts the code and state.
    /// </summary>
    /// <param name="response">The response.</param>
    /// <returns>Tuple(bool: success, string: code, string: state</returns>
    private (bool Success, string Code, string State) ExtractCodeAndState(string response)
    {
        var queryParams = new QueryParamCollection(response);
        // Both code and state must be present and be strings; if either is missing, the result is
        // (false, "", "").
        if (queryParams.TryGetFirst("code", out var code) && code is string codeValue && queryParams.TryGetFirst("state", out var state) && state is string stateValue)
        {
            return (true, codeValue, stateValue);
        }

        return (false, string.Empty, string.Empty);
    }

    /// <summary>
    /// Issues a single GET with redirects disabled, so a 3xx response and its Location header reach
    /// the caller unchanged.
    /// </summary>
    private async Task<RedirectUrlObject> GetRedirectedUrlAsync(string url, CancellationToken cancellationToken = default)
    {
        using var requestResponse = await GetHttpClient(false).GetAsync(url, cancellationToken);
        // Create("", "") yields ContainsClientId false and an empty RequestUriString, which makes
        // GetClientIdAsync stop.
        if (requestResponse == null || requestResponse.Headers.Location == null)
        {
            return RedirectUrlObject.Create("", "");
        }

        // The URI that was actually requested, used later as the base for resolving a relative
        // Location.
        var requestUrlString = requestResponse.RequestMessage?.RequestUri?.ToString() ?? string.Empty;
        return RedirectUrlObject.Create(requestResponse.Headers.Location?.ToString() ?? string.Empty, requestUrlString);
    }
}

using System;
using System.Web;

namespace AlraNex.Connect.Common.Authentication.OpenIdConnect;

/// <summary>
/// Redirect url object
/// </summary>
public class RedirectUrlObject
{
    /// <summary>
    /// Gets a value indicating whether [contains client identifier].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [contains client identifier]; otherwise, <c>false</c>.
    /// </value>
    public bool ContainsClientId { get; }

    /// <summary>
    /// The absolute URL that produced this redirect; empty when no redirect happened.
    /// </summary>
    public string RequestUriString { get; }

    /// <summary>
    /// The raw Location header value, which may be relative.
    /// </summary>
    public string HeaderLocationString { get; }
    /// <summary>
    /// Gets the client identifier.
    /// </summary>
    /// <value>
    /// The client identifier.
    /// </value>
    public string ClientId { get; }

    private RedirectUrlObject(bool containsClientId, string clientId, string requestUriString, string headerLocationString)
    {
        ClientId = clientId;
        ContainsClientId = containsClientId;
        RequestUriString = requestUriString;
        HeaderLocationString = headerLocationString;
    }

    /// <summary>
    /// Creates the specified header location string.
    /// </summary>
    /// <param name="headerLocationString">The header location string.</param>
    /// <param name="requestUriString"></param>
    /// <returns></returns>
    public static RedirectUrlObject Create(string headerLocationString, string requestUriString)
    {
        // This is a plain substring test, so any "client_id" text in the header, not only a query
        // key, sets the flag.
        var containsClientId = headerLocationString.Contains("client_id");
        var clientId = "";

        if (containsClientId)
        {
            // Assumes an absolute Location; a relative value with client_id makes this constructor
            // throw, which GetClientIdAsync catches.
            var uri = new Uri(headerLocationString);
            var queryParams = HttpUtility.ParseQueryString(uri.Query);
            // If the key only showed up as a substring, ClientId stays empty while
            // ContainsClientId is true.
            clientId = queryParams.Get("client_id") ?? string.Empty;
        }

        return new RedirectUrlObject(containsClientId, clientId, requestUriString, headerLocationString);

    }
}

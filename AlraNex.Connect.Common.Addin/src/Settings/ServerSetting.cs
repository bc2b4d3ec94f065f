/*
 * Describes one configured server: identity, URL, display alias, authentication type with its
 * credential or OpenID configuration, SSL and timeout options. It also formats a one-line summary
 * for display and builds a ServerAuthentication wrapper over itself. Both credential objects are
 * excluded from JSON by both serializers; they are filled from the credential manager, keyed by
 * CredentialManagerId or the URL.
 */
using System;
using AlraNex.Connect.Common.Addin.Configuration;
using AlraNex.Connect.Common.Addin.GUI.ViewModels;
using AlraNex.Connect.Common.ApiConnector.Settings.Credentials;
using AlraNex.Connect.Common.Authentication;
using AlraNex.Connect.Common.Authentication.Configurations;
using AlraNex.Connect.Common.Authentication.Contracts;
using AlraNex.Connect.Common.Settings;
using Newtonsoft.Json;
using NLog;
using JsonIgnore = System.Text.Json.Serialization.JsonIgnoreAttribute;

namespace AlraNex.Connect.Common.Addin.Settings;

[System.Diagnostics.DebuggerDisplay("Id: {Id}, ServerUrl: {ServerUrl}")]
public abstract class ServerSetting : ViewModelBase, IServerSetting
{

    private string _alias;

    /// <summary>
    /// Each new instance gets a fresh GUID string as its id; deserialization can overwrite it
    /// through the setter.
    /// </summary>
    private string _id = Guid.NewGuid().ToString();

    private string _serverUrl;

    public string Id
    {
        get => _id;
        set => _id = value;
    }

    public string ServerUrl
    {
        get => _serverUrl;
        set => _serverUrl = value;
    }

    #region custom

    public string Alias
    {
        get => _alias;
        // Only Alias raises change notifications through SetProperty; Id and ServerUrl assign
        // silently.
        set => SetProperty(ref _alias, value);
    }

    public bool UseOpenIdConnect => AuthenticationType == AuthenticationType.OpenIdConnect;

    public OpenIdConnectConfig OpenIdConnect { get; set; }
    /// <summary>
    /// Explicit interface members expose the concrete configs under the interface types that
    /// IServerSetting requires.
    /// </summary>
    IOpenIdConnectConfig IServerSetting.OpenIdConnect => OpenIdConnect;

    [Newtonsoft.Json.JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public UserCredentials UsernameCredentials { get; set; } = new();
    IUserNameConfig IServerSetting.UsernameCredentials => UsernameCredentials;

    [Newtonsoft.Json.JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public UserCredentials AccessTokenCredentials { get; set; } = new();
    IUserNameConfig IServerSetting.AccessTokenCredentials => AccessTokenCredentials;

    public AuthenticationType AuthenticationType { get; set; }
    public string CredentialManagerId { get; set; } = string.Empty;

    public bool DisableSslValidation { get; set; }

    public TimeSpan Timeout { get; set; } = TimeSpan.FromMinutes(3);
    #endregion

    #region methods

    public void SetCredentialManagerId()
    {
        // Builds the store key from the id, so id abc yields "LT_abc"; FromCredentialManager then
        // reads this key instead of the URL.
        CredentialManagerId = $"LT_{Id}";
    }

    public IServerAuthentication GetAuthentication() => new ServerAuthentication(this);

    public string GetServerInfoText()
    {
        // With URL srv, username/password auth and user bob, this yields "srv (Auth:
        // 'Username/Password', Username: 'bob')".
        return
            $"{ServerUrl} (Auth: '{GetAuthenticationText()}', {GetLoginDetailsText()})";
    }

    private string GetAuthenticationText() =>
        AuthenticationType switch
        {
            AuthenticationType.UsernameAndPassword => "Username/Password",
            AuthenticationType.AccessToken => "Accesstoken",
            AuthenticationType.OpenIdConnect => "OpenId",
            AuthenticationType.ApiCredential => "Api-Credentials",
            _ => $"{AuthenticationType}"
        };

    /// <summary>
    /// API credentials reuse UsernameCredentials and show its username as the client id; unlisted
    /// types give an empty detail.
    /// </summary>
    private string GetLoginDetailsText() =>
        AuthenticationType switch
        {
            AuthenticationType.UsernameAndPassword => $"Username: '{UsernameCredentials.Username}'",
            AuthenticationType.AccessToken => $"Username: '{AccessTokenCredentials.Username}'",
            AuthenticationType.ApiCredential => $"ClientId: '{UsernameCredentials.Username}'",
            AuthenticationType.OpenIdConnect => $"ClientId: '{OpenIdConnect?.ClientId}'",
            _ => string.Empty
        };

    public void SetOpenIdConfig(IOpenIdConnectConfig openIdConnectConfig)
    {
        // Creates the config on first use, then copies values in via Set rather than replacing the
        // object.
        OpenIdConnect ??= new OpenIdConnectConfig();
        OpenIdConnect.Set(openIdConnectConfig);
    }
    #endregion
}

/*
 * A credential view model whose secret is a JWT access token. Each new secret is decoded to fill
 * in the username, the expiry and an internal flag that says whether decoding worked. IsValid
 * combines that flag with a non-blank server URL. Create builds either a filled instance from
 * stored server settings and the credential manager, or an empty preview instance. ClearSecrets
 * resets all token-derived state.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using AlraNex.Connect.Common.ApiConnector.Settings.Credentials;
using AlraNex.Connect.Common.Addin.GUI.Contracts;
using AlraNex.Connect.Common.Addin.Settings;
using AlraNex.Connect.Common.Settings;

namespace AlraNex.Connect.Common.Addin.GUI.ViewModels;

public class AccessTokenViewModel : CredentialBaseViewModel, ICredentialViewModel,
    IServerViewModel
{
    private bool _isValid;
    private string _userSecret;
    private DateTime? _tokenExpiresOnUtc;

    private AccessTokenViewModel(IBusyViewModel busyViewModel, bool preview) : base(busyViewModel, preview)
    {
    }

    public override string UserSecret
    {
        get { return _userSecret; }
        set {
            
            // The token is only decoded again when SetProperty returns true, so assigning the same
            // string twice does not parse it a second time.
            if (SetProperty(ref _userSecret, value))
            {
                if (!string.IsNullOrWhiteSpace(_userSecret))
                {
                    JwtInfo jwtInfo = ExtractJwtInfo(_userSecret);
                    _isValid = jwtInfo.IsValid;
                    // The expiry is stored after a ToLocalTime conversion; a token without an
                    // expiry leaves it null.
                    ExpiresOnUtc = jwtInfo.AccessTokenExpiresOnUtc?.ToLocalTime();
                    Username = jwtInfo.Username;
                }
                else
                {
                    ExpiresOnUtc = null;
                    Username = string.Empty;
                    _isValid = false;
                }
                // IsValid has no setter, so its change must be announced by hand after _isValid is
                // updated.
                UpdatePropertyChanged(nameof(IsValid));
            }
        }
    }
    public DateTime? ExpiresOnUtc
    {
        get { return _tokenExpiresOnUtc; }
        set { SetProperty(ref _tokenExpiresOnUtc, value); }
    }
    public override bool IsValid
    {
        get { return _isValid && !string.IsNullOrWhiteSpace(ServerUrl); }
    }

    /// <summary>
    /// ReadJwtToken only decodes the token and does not check its signature or lifetime, so IsValid
    /// here means only that the string could be read as a JWT. The sub claim becomes Username. Any
    /// parse exception is logged, and the result keeps IsValid false.
    /// </summary>
    public static JwtInfo ExtractJwtInfo(string accessToken)
    {
        var result = new JwtInfo();
        try
        {
            var jwt = new JwtSecurityTokenHandler().ReadJwtToken(accessToken);

            if (jwt != null)
            {
                result.Username = jwt?.Payload?.Sub ?? string.Empty;

                // ValidTo is DateTime.MinValue when the token has no exp claim, so no expiry is
                // recorded in that case.
                if (jwt?.ValidTo != null && jwt.ValidTo != DateTime.MinValue)
                {
                    if (jwt.ValidTo != null && jwt.ValidTo != DateTime.MinValue)
                    {
                        result.AccessTokenExpiresOnUtc = jwt?.ValidTo;
                    }
                }
                result.IsValid = true;
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error parsing accesstoken");
            result.AccessTokenExpiresOnUtc = null;
            result.Username = string.Empty;
        }

        return result;
    }

    /// <summary>
    /// Setting UserSecret to empty runs the setter's blank branch, which clears the expiry and
    /// username and raises the IsValid change.
    /// </summary>
    public override void ClearSecrets()
    {
        UserSecret = string.Empty;
        ExpiresOnUtc = null;
        _userSecret = string.Empty;
        Username = string.Empty;
        _isValid = false;
    }

    /// <summary>
    /// A populated instance is only built when a server URL is present. In the initializer,
    /// Username is set first, but the UserSecret setter then replaces it with the token's sub
    /// claim, or with an empty string if decoding fails.
    /// </summary>
    public static AccessTokenViewModel Create(IBusyViewModel busyViewModel,
        IServerSetting serverSettings = null)
    {
        if (serverSettings is not null &&
            !string.IsNullOrWhiteSpace(serverSettings.ServerUrl))
        {
            var credential = serverSettings.FromCredentialManager();
            return new AccessTokenViewModel(busyViewModel, false)
            {
                Username = credential.Username,
                UserSecret = credential.Password,
                ServerUrl = serverSettings.ServerUrl,
            };
        }
        else
        {
            return new AccessTokenViewModel(busyViewModel, true);
        }
    }
    public record JwtInfo
    {
        public bool IsValid { get; set; }
        public DateTime? AccessTokenExpiresOnUtc { get; set; }
        public string Username { get; set; } = string.Empty;
    }
}

/*
 * Holds and edits the OpenID Connect settings of one server, fills in endpoints from a well-known
 * configuration document, and checks the settings by asking the service for an access token.
 * Command availability depends on the owning view model's busy flag and on which fields are
 * filled, and InvalidateCommands re-queries it after each state change. Both async operations
 * start through TaskMonitor and share one cancellation source, which the cancel command and
 * StopTasks cancel. Outcomes reach the UI only through the StatusUpdate event. Create copies
 * values in from a server setting, and GetSetting builds a config object back out of the current
 * fields.
 */
using AlraNex.Connect.Common.Addin.GUI.Contracts;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.Addin.Settings;
using AlraNex.Connect.Common.Authentication;
using AlraNex.Connect.Common.Authentication.Configurations;
using AlraNex.Connect.Common.Authentication.Contracts;
using AlraNex.Connect.Common.Authentication.OpenIdConnect;
using AlraNex.Connect.Common.Controls.ViewModels;
using AlraNex.Connect.Common.Net;
using AlraNex.Connect.Common.Settings;
using NLog;
using Sharpnado.Tasks;
using System;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace AlraNex.Connect.Common.Addin.GUI.ViewModels;

public class OpenIdConnectViewModel<TUserSettings, TServerSetting> : ViewModelBase, IBusyViewModel, IServerViewModel
    where TUserSettings : UserSettings<TServerSetting>, new()
    where TServerSetting : class, IServerSetting, new()
{
    /// <summary>
    /// Static fields of a generic class exist once per closed type, so each type-argument
    /// combination gets its own logger instance.
    /// </summary>
    protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();
    /// <summary>
    /// The owning view model's busy flag, which both CanExecute checks read; only the validation
    /// run sets and clears it.
    /// </summary>
    private readonly IBusyViewModel _parent;
    #region AuthService

    private IOpenIdConnectService? _openIdService;
    private readonly IAppHelperService _appHelperService;
    /// <summary>
    /// Replaced by CreateCancellationToken at the start of each async operation, so cancelling
    /// always targets the most recently started run.
    /// </summary>
    private CancellationTokenSource? _validateCancellationTokenSource;

    #endregion
    private readonly DelegateCommand _cancelValidateOpenIdCommand;
    private readonly DelegateCommand _validateOpenIdCommand;
    private readonly DelegateCommand _getConfigurationCommand;
    private readonly DelegateCommand? _getClientIdCommand;

    /// <summary>
    /// The constructor is private, so instances come only from Create; each command is bound to its
    /// Exec/CanExec pair here.
    /// </summary>
    private OpenIdConnectViewModel(IBusyViewModel parent, IAppHelperService appHelperService)
    {
        _parent = parent;
        _appHelperService = appHelperService;
        _getConfigurationCommand = new DelegateCommand(ExecGetConfiguration, CanExecGetConfiguration);
        _validateOpenIdCommand = new DelegateCommand(ExecValidateOpenId, CanExecValidateOpenId);
        _cancelValidateOpenIdCommand = new DelegateCommand(ExecCancelValidateOpenId, CanExecCancelValidateOpenId);
        _openIdService = new OpenIdConnectService();
    }

    private void RaiseStatusUpdate(OperationResult status)
    {
        StatusUpdate?.Invoke(status);
    }
    /// <summary>
    /// Receives both the initial status of a run and its final result, so subscribers should expect
    /// more than one call per operation.
    /// </summary>
    public event Action<OperationResult>? StatusUpdate;
    #region Validate
    #region Command

    public DelegateCommand CancelValidateOpenIdCommand => _cancelValidateOpenIdCommand;
    public DelegateCommand ValidateOpenIdCommand => _validateOpenIdCommand;
    public DelegateCommand GetConfigurationCommand => _getConfigurationCommand;
    public DelegateCommand? GetClientIdCommand => _getClientIdCommand;
    /// <summary>
    /// This flag is separate from _parent.IsBusy, which is the one the commands check.
    /// </summary>
    public bool IsBusy
    {
        get => _isBusy;
        set => SetProperty(ref _isBusy, value);
    }

    /// <summary>
    /// True only while a validation request is in flight, and it alone enables the cancel command.
    /// </summary>
    public bool ValidateCredentialsIsActive
    {
        get => _validateCredentialsIsActive;
        set => SetProperty(ref _validateCredentialsIsActive, value);
    }

    public void InvalidateCommands()
    {
        InvalidateCanExecuteCommands();
    }

    /// <summary>
    /// Checks only ServerUrl; the OpenID fields do not affect it.
    /// </summary>
    public bool IsValid => !string.IsNullOrWhiteSpace(ServerUrl);

    protected override void InvalidateCanExecuteCommands()
    {
        base.InvalidateCanExecuteCommands();

        // The commands are raised after the base class so that their CanExecute re-reads state the
        // base may have changed.
        _validateOpenIdCommand?.RaiseCanExecuteChanged();
        _getConfigurationCommand?.RaiseCanExecuteChanged();
        _getClientIdCommand?.RaiseCanExecuteChanged();
        _cancelValidateOpenIdCommand.RaiseCanExecuteChanged();
    }

    private bool CanExecCancelValidateOpenId(object? obj)
    {
        return ValidateCredentialsIsActive;
    }

    /// <summary>
    /// The flag is cleared at once so the cancel button disables without waiting for the request to
    /// observe cancellation; the finally block in the validation run clears it again.
    /// </summary>
    private void ExecCancelValidateOpenId(object? obj)
    {
        if(_validateCancellationTokenSource is not null)
        {
            _validateCancellationTokenSource.Cancel();
        }

        ValidateCredentialsIsActive = false;
        InvalidateCommands();
    }

    /// <summary>
    /// Validation needs the parent to be idle, a non-empty ServerUrl and a non-blank ClientId, and
    /// then either a well-known URL that can be resolved or both explicit endpoints. Example:
    /// well-known URL blank, token URL set, authorization URL blank gives false.
    /// </summary>
    private bool CanExecValidateOpenId(object? obj)
    {
        return !_parent.IsBusy &&
               !string.IsNullOrEmpty(ServerUrl) &&
               !string.IsNullOrWhiteSpace(ClientId) &&
               (CanExecGetConfiguration(obj) || !string.IsNullOrWhiteSpace(TokenEndpointUrl) && !string.IsNullOrWhiteSpace(AuthorizationEndpointUrl));
    }

    private void ExecValidateOpenId(object? obj)
    {
        // The synchronous command handler starts the async work through TaskMonitor instead of
        // awaiting it.
        TaskMonitor.Create(ExecValidateOpenIdAsync());
    }

    private async Task ExecValidateOpenIdAsync()
    {
        // The wait cursor stays for the whole request and ends when the using block disposes it.
        using (_appHelperService.ShowWaitCursor(this))
        {
            try
            {
                // The source must exist before the request is issued, because the token is taken
                // from it and the cancel command cancels it.
                CreateCancellationToken();
                _parent.IsBusy = true;
                ValidateCredentialsIsActive = true;
                InvalidateCommands();
                // An initial success status tagged with the operation name is sent before the
                // request starts.
                RaiseStatusUpdate(OperationResult.Success("ValidateOpenIdAsync"));

                // Built from the current field values at the moment of the call; ServerUrl is not
                // part of it.
                var config = new OpenIdConnectConfig()
                {
                    WellKnownEndpointUrl = WellKnownEndpointUrl,
                    TokenEndpointUrl = TokenEndpointUrl,
                    AuthorizationEndpointUrl = AuthorizationEndpointUrl,
                    ClientId = ClientId,
                    ClientSecret = ClientSecret,
                    TokenRefreshTimeBufferInMinutes = TokenRefreshTimeBufferInMinutes,
                    RedirectPort = RedirectPort,
                    RedirectWaitTimeout = RedirectWaitTimeout,
                    ConfiguredScope = ConfiguredScope
                };

                var result = await _openIdService!.GetAccessTokenResponseAsync(config, _validateCancellationTokenSource!.Token);
                if (result.IsSuccess)
                {
                    // The expiry is shown in local time, and is left empty when the response
                    // carries none.
                    var accessExpires = result.Item.AccessTokenExpiresOnUtc.HasValue ? result.Item.AccessTokenExpiresOnUtc.Value.ToLocalTime().ToString() : "";
                    // The success text is written into ErrorMessage so that one result object
                    // carries the display message in every case.
                    result.ErrorMessage = $"Validate OpenId: Success (Token valid until: {accessExpires})";
                    _logger.Info($"ValidateOpenIdAsync() - Success (Token valid until: {accessExpires}, user: {result.Item.Username})");
                }
                else
                {
                    // Cancellation is recognised only by this message text; any other failure
                    // falls through to the generic message.
                    if (result.ErrorMessage?.Contains("A task was canceled.") == true)
                    {
                        result.ErrorMessage = $"Validate OpenId: Aborted.";
                    }
                    else
                    {
                        result.ErrorMessage = $"Validate OpenId: Could not get access token, {result.ErrorMessage}.";
                    }
                    _logger.Warn($"ValidateOpenIdAsync() - Could not get access token.");
                }


                RaiseStatusUpdate(result);
            }
            finally
            {
                // Runs on success, failure or exception, so the parent never stays busy and the
                // cancel command disables again.
                _parent.IsBusy = false;
                ValidateCredentialsIsActive = false;
                InvalidateCommands();
            }
        }
    }

    private bool CanExecGetConfiguration(object? obj)
    {
        return !_parent.IsBusy && !string.IsNullOrWhiteSpace(WellKnownEndpointUrl);
    }

    private void ExecGetConfiguration(object? obj)
    {
        TaskMonitor.Create(ExecGetConfigurationAsync());
    }

    /// <summary>
    /// Unlike validation, this run sets neither the parent busy flag nor
    /// ValidateCredentialsIsActive, so the cancel command stays disabled during it, though
    /// StopTasks still cancels its token.
    /// </summary>
    private async Task ExecGetConfigurationAsync()
    {
        using (_appHelperService.ShowWaitCursor(this))
        {
            CreateCancellationToken();

            // The null-forgiving operator relies on the CanExecute check, which requires a
            // non-blank well-known URL.
            var result = await _openIdService!.ResolveEndpointsFromWellKnowConfigurationAsync(WellKnownEndpointUrl!, _validateCancellationTokenSource!.Token);

            if (result.IsSuccess)
            {
                LogConfiguration(result.Item);

                TokenEndpointUrl = result.Item.TokenEndpoint;
                AuthorizationEndpointUrl = result.Item.AuthorizationEndpoint;
                // A scope the user has already entered is kept; only an empty one gets the
                // default.
                if (string.IsNullOrEmpty(ConfiguredScope))
                {
                    ConfiguredScope = DefaultScope;
                }
                RaiseStatusUpdate(OperationResult.Success("GetConfigurationAsync"));
            }
            else
            {
                RaiseStatusUpdate(OperationResult.Error($"Error getting  well-known configuration ({result.ErrorMessage}.", default, "GetConfigurationAsync"));
            }
        }
    }

    #endregion
    #endregion
    #region Properties

    private bool _isBusy;
    private bool _validateCredentialsIsActive;
    private string? _serverUrl;
    private string? _wellKnownEndpointUrl;
    private string? _clientId;
    private string? _clientSecret;
    private string? _tokenEndpointUrl;
    private string? _authorizationEndpointUrl;
    private int _tokenRefreshTimeBufferInMinutes;
    private int? _redirectPort;
    private int? _redirectWaitTimeout;
    private string? _configuredScope;

    public string? ServerUrl
    {
        get => _serverUrl;
        set => SetProperty(ref _serverUrl, value);
    }

    public string? WellKnownEndpointUrl
    {
        get => _wellKnownEndpointUrl;
        set => SetProperty(ref _wellKnownEndpointUrl, value);
    }

    public string? ClientId
    {
        get => _clientId;
        set => SetProperty(ref _clientId, value);
    }

    public string? ClientSecret
    {
        get => _clientSecret;
        set => SetProperty(ref _clientSecret, value);
    }

    public string? TokenEndpointUrl
    {
        get => _tokenEndpointUrl;
        set => SetProperty(ref _tokenEndpointUrl, value);
    }

    public string? AuthorizationEndpointUrl
    {
        get => _authorizationEndpointUrl;
        set => SetProperty(ref _authorizationEndpointUrl, value);
    }

    public int TokenRefreshTimeBufferInMinutes
    {
        get => _tokenRefreshTimeBufferInMinutes;
        set => SetProperty(ref _tokenRefreshTimeBufferInMinutes, value);
    }

    /// <summary>
    /// The private setters skip SetProperty, so changes raise no notification; the values come only
    /// from Create and CopyFrom.
    /// </summary>
    public int? RedirectPort { get => _redirectPort; private set => _redirectPort = value; }
    public int? RedirectWaitTimeout { get => _redirectWaitTimeout; private set => _redirectWaitTimeout = value; }
    public string? ConfiguredScope
    {
        get => _configuredScope;
        set => SetProperty(ref _configuredScope, value);
    }

    public string DefaultScope => "openid profile offline_access";
    #endregion
    #region Methods

    #region Factory
    /// <summary>
    /// With no server, the fields keep their defaults. With a server that has no OpenIdConnect
    /// section, the strings become null, the buffer 0, the port and timeout null, and the scope the
    /// same default as DefaultScope.
    /// </summary>
    public static OpenIdConnectViewModel<TUserSettings, TServerSetting> Create(IBusyViewModel busyViewModel, IAppHelperService appHelperService, IServerSetting server = null!)
    {
        var viewModel = new OpenIdConnectViewModel<TUserSettings, TServerSetting>(busyViewModel, appHelperService);

        if (server == null)
        {
            return viewModel;
        }

        viewModel.ServerUrl = server.ServerUrl;
        viewModel.ClientId = server.OpenIdConnect?.ClientId;
        viewModel.ClientSecret = server.OpenIdConnect?.ClientSecret;
        viewModel.WellKnownEndpointUrl = server.OpenIdConnect?.WellKnownEndpointUrl;
        viewModel.TokenEndpointUrl = server.OpenIdConnect?.TokenEndpointUrl;
        viewModel.AuthorizationEndpointUrl = server.OpenIdConnect?.AuthorizationEndpointUrl;
        viewModel.TokenRefreshTimeBufferInMinutes = server.OpenIdConnect?.TokenRefreshTimeBufferInMinutes ?? 0;
        viewModel.RedirectPort = server.OpenIdConnect?.RedirectPort ?? null;
        viewModel.RedirectWaitTimeout = server.OpenIdConnect?.RedirectWaitTimeout ?? null;
        viewModel.ConfiguredScope = server.OpenIdConnect?.ConfiguredScope ?? "openid profile offline_access";
        return viewModel;
    }

    #endregion

    #region Copy
    /// <summary>
    /// Copies every setting through the property setters, so notifying properties raise change
    /// events; the busy and active flags are not copied.
    /// </summary>
    public void CopyFrom(OpenIdConnectViewModel<TUserSettings, TServerSetting> sourceModel)
    {
        ServerUrl = sourceModel.ServerUrl;
        ClientId = sourceModel.ClientId;
        ClientSecret = sourceModel.ClientSecret;
        WellKnownEndpointUrl = sourceModel.WellKnownEndpointUrl;
        TokenEndpointUrl = sourceModel.TokenEndpointUrl;
        AuthorizationEndpointUrl = sourceModel.AuthorizationEndpointUrl;
        TokenRefreshTimeBufferInMinutes = sourceModel.TokenRefreshTimeBufferInMinutes;
        RedirectPort = sourceModel.RedirectPort;
        RedirectWaitTimeout = sourceModel.RedirectWaitTimeout;
        ConfiguredScope = sourceModel.ConfiguredScope;
    }
    #endregion

    /// <summary>
    /// Only cancels the current run; the flags are reset by that run's finally block if it was a
    /// validation.
    /// </summary>
    internal void StopTasks()
    {
        if (_validateCancellationTokenSource is not null)
        {
            _validateCancellationTokenSource.Cancel();
        }
    }

    /// <summary>
    /// Carries the same fields as the config used for validation, again without ServerUrl.
    /// </summary>
    internal OpenIdConnectConfig GetSetting()
    {
        return new OpenIdConnectConfig()
        {
            ClientId = ClientId,
            ClientSecret = ClientSecret,
            WellKnownEndpointUrl = WellKnownEndpointUrl,
            TokenEndpointUrl = TokenEndpointUrl,
            AuthorizationEndpointUrl = AuthorizationEndpointUrl,
            TokenRefreshTimeBufferInMinutes = TokenRefreshTimeBufferInMinutes,
            RedirectPort = RedirectPort,
            RedirectWaitTimeout = RedirectWaitTimeout,
            ConfiguredScope = ConfiguredScope
        };
    }

    /// <summary>
    /// A previous source is replaced without being cancelled, so an earlier run keeps its own
    /// token.
    /// </summary>
    private void CreateCancellationToken()
    {
        _validateCancellationTokenSource = new CancellationTokenSource();
    }

    /// <summary>
    /// Empties all connection fields and resets the scope to its default; the refresh buffer,
    /// redirect port and timeout keep their values.
    /// </summary>
    public void ClearSecrets()
    {
        ClientSecret = string.Empty;
        #region If we 'Cancel', clear server data

        ServerUrl = string.Empty;
        ClientId = string.Empty;
        ClientSecret = string.Empty;
        WellKnownEndpointUrl = string.Empty;
        TokenEndpointUrl = string.Empty;
        AuthorizationEndpointUrl = string.Empty;
        ConfiguredScope = DefaultScope;
        #endregion
    }

    /// <summary>
    /// Each supported-values list is logged as one comma-separated line between the two separator
    /// lines.
    /// </summary>
    private void LogConfiguration(WellknownConfiguration endpoints)
    {
        _logger.Info("WellknownConfiguration:");
        _logger.Info($"---");
        _logger.Info($"Issuer: " + endpoints.Issuer);
        _logger.Info($"AuthorizationEndpoint: " + endpoints.AuthorizationEndpoint);
        _logger.Info($"TokenEndpoint: " + endpoints.TokenEndpoint);
        _logger.Info($"GrantTypesSupported: " + string.Join(", ", endpoints.GrantTypesSupported));
        _logger.Info($"ScopesSupported: " + string.Join(", ", endpoints.ScopesSupported));
        _logger.Info($"ResponseTypesSupported: " + string.Join(", ", endpoints.ResponseTypesSupported));
        _logger.Info($"TokenEndpointAuthMethodsSupported: " + string.Join(", ", endpoints.TokenEndpointAuthMethodsSupported));
        _logger.Info($"ClaimsSupported: " + string.Join(", ", endpoints.ClaimsSupported));
        _logger.Info($"---");
    }
    #endregion
}

/*
 * Backs a dialog for editing a list of server configurations. Each stored setting is wrapped in a
 * ServerModel and shown through a sorted ListCollectionView. The selected entry is mirrored into
 * URL, alias and one of three authentication sub view models, and edits are written back on save,
 * remove or set-default through the settings and dialog services. Changing the selection or
 * closing first runs ConfirmSave, which compares a setting rebuilt from the view with the stored
 * one and may ask whether to save, discard or cancel. Test connection builds a throwaway setting
 * and hands it, with a cancellable token, to the abstract ValidateCredentialsAsync; derived
 * classes also supply the supported and default authentication types and any connector-specific
 * fields.
 */
using Sharpnado.Tasks;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.Windows.Controls;
using AlraNex.Connect.Common.Addin.Extensions;
using AlraNex.Connect.Common.Addin.GUI.Contracts;
using AlraNex.Connect.Common.Addin.Properties;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.ApiConnector;
using AlraNex.Connect.Common.Controls.ViewModels;
using AlraNex.Connect.Common.Settings;
using AlraNex.Connect.Common.Authentication;
using AlraNex.Connect.Common.Authentication.Configurations;
using AlraNex.Connect.Common.Addin.Settings;
using AlraNex.Connect.Common.Authentication.Contracts;
using AlraNex.Connect.Common.Controls;
using AlraNex.Connect.Common.Net;
using AlraNex.Connect.Common.ApiConnector.Settings.Credentials;
using AuthenticationType = AlraNex.Connect.Common.Authentication.AuthenticationType;
using CommonExtensionMethods = AlraNex.Connect.Common.Addin.Settings.CommonExtensionMethods;
using DelegateCommand = AlraNex.Connect.Common.Controls.ViewModels.DelegateCommand;
using ValidationResult = AlraNex.Connect.Common.ApiConnector.ValidationResult;

namespace AlraNex.Connect.Common.Addin.GUI.ViewModels;

public abstract class ServerConfigurationViewModel<TUserSettings, TServerSetting> : DialogViewModelBase<bool>, IBusyViewModel
where TUserSettings : UserSettings<TServerSetting>, new()
where TServerSetting : class, IServerSetting, new()
{
    /// <summary>
    /// CheckValidateResult looks for this text as a substring of a failed validation message and
    /// shows "Aborted." in its place.
    /// </summary>
    public const string TASK_CANCELLED_ERROR = "A task was canceled.";

    /// <summary>
    /// Each test run replaces this with a fresh source. CloseWindow and CancelTestConnectionExecute
    /// cancel whichever source is current, so cancelling reaches only the latest run.
    /// </summary>
    private CancellationTokenSource _testConnectionCancellationTokenSource;

    private readonly DelegateCommand _openLinkCommand;

    private readonly DelegateCommand _closeWindowCommand;
    private readonly DelegateCommand _saveCurrentCommand;
    private readonly DelegateCommand _newServerCommand;
    private readonly DelegateCommand _removeServerCommand;
    private readonly DelegateCommand _setDefaultCommand;

    private readonly DelegateCommand _testConnectionCommand;
    private readonly DelegateCommand _cancelTestConnectionCommand;

    /// <summary>
    /// The password box of the username view, replaced each time UsernamePasswordViewModel raises
    /// Loaded. When its text is non-empty, CreateOrUpdateFromViewModel prefers it over the view
    /// model's UserSecret.
    /// </summary>
    protected RadPasswordBox _usernamePasswordBox;

    /// <summary>
    /// The password box of the access token view, replaced on AccessTokenViewModel's Loaded. When
    /// its text is non-empty, it wins over AccessTokenViewModel.UserSecret on save.
    /// </summary>
    protected RadPasswordBox _accessTokenpasswordBox;

    protected ISettingsService<TUserSettings, TServerSetting> _settingsService;
    protected IDialogService<TUserSettings, TServerSetting> _dialogService;

    protected IAppHelperService _appHelperService;

    /// <summary>
    /// Derived classes validate the given setting against the server; the test-connection path
    /// passes its token here so the cancel command can stop the check.
    /// </summary>
    public abstract Task ValidateCredentialsAsync(TServerSetting server, CancellationToken cancellationToken = default);

    private bool _testConnectionIsActive;

     private readonly HashSet<AuthenticationType> _notSupportedAuthenticationTypes = new HashSet<AuthenticationType>
     {
         AuthenticationType.Windows
     };

     /// <summary>
     /// While false, the SelectedServer setter skips the unsaved-changes prompt. RemoveServerAsync
     /// lowers it around picking the next entry, and SaveCurrentAsync sets it back to true.
     /// </summary>
     private bool _autoSave = true;

    private bool _close;
    private AccessTokenViewModel _accessTokenViewModel;
    private UsernamePasswordViewModel _usernamePasswordViewModel;
    private OpenIdConnectViewModel<TUserSettings, TServerSetting> _openIdConnectViewModel;

    /// <summary>
    /// Backing list of ServerList. A plain List raises no change notifications, so every add,
    /// replace or remove is followed by ServerList.Refresh on the UI thread.
    /// </summary>
    private readonly List<ServerModel<TServerSetting>> _serverModels;
    private ICollectionView _serverList;
    private ServerModel<TServerSetting> _selectedServer;

    private string _title;
    private string _defaultServerId;
    private string _serverUrl;
    private string _serverAlias;
    private string _statusMessage;
    private string _versionMessage;
    private string _helpPageUri;
    private Visibility _showStatus;
    private Visibility _showVersion;
    private bool _showHelpPageLink;
    /// <summary>
    /// Brush for StatusMessage: green on success, red on failure.
    /// </summary>
    private SolidColorBrush _color;
    private SolidColorBrush _versionColor;

    public DelegateCommand OpenLinkCommand
        => _openLinkCommand;

    public DelegateCommand CloseWindowCommand =>
        _closeWindowCommand;

    public DelegateCommand SaveCurrentCommand =>
        _saveCurrentCommand;

    public DelegateCommand NewServerCommand =>
        _newServerCommand;

    public DelegateCommand RemoveServerCommand =>
        _removeServerCommand;

    public DelegateCommand SetDefaultCommand =>
        _setDefaultCommand;

    public DelegateCommand TestConnectionCommand =>
        _testConnectionCommand;

    public DelegateCommand CancelTestConnectionCommand =>
        _cancelTestConnectionCommand;

    public string HelpPageHyperlinkMessage => "help page.";

    /// <summary>
    /// Both of these texts use the connector id reported by the settings service.
    /// </summary>
    public string OpenUrlTooltip => "Open " + _settingsService.ConnectorId + " url in web browser.";

    public string ConnecterName => _settingsService.ConnectorId;

    /// <summary>
    /// Order matters here. The authentication list must exist before InitAuthenticationModes and
    /// InitAuthViewModels read it. The sub view models must exist before SelectedServer is
    /// assigned, because the selection setter writes ServerUrl, whose setter uses all three without
    /// null checks.
    /// </summary>
    public ServerConfigurationViewModel(
        ISettingsService<TUserSettings, TServerSetting> settingsService,
        IDialogService<TUserSettings, TServerSetting> dialogService,
        IAppHelperService appHelperService)
    {
        _settingsService = settingsService;
        _dialogService = dialogService;

        _appHelperService = appHelperService;

        _openLinkCommand = new DelegateCommand(OpenUrlExecute);
        _closeWindowCommand = new DelegateCommand(CloseWindow, CanCloseWindow);
        _saveCurrentCommand = new DelegateCommand(SaveCurrentExecute, SaveCurrentCanExecute);
        _newServerCommand = new DelegateCommand(NewServerExecute, NewServerCanExecute);
        _removeServerCommand = new DelegateCommand(RemoveServerExecute, RemoveServerCanExecute);
        _setDefaultCommand = new DelegateCommand(SetDefaultExecute, SetDefaultCanExecute);
        _testConnectionCommand = new DelegateCommand(TestConnectionExecute, TestConnectionCanExecute);
        _cancelTestConnectionCommand = new DelegateCommand(CancelTestConnectionExecute,
            CancelTestConnectionCanExecute);
         _notSupportedAuthenticationTypes = [AuthenticationType.Windows];

         // Created empty and then filled by InitAuthenticationModes; the ListCollectionView below
         // wraps this same collection.
         _authenticationTypeList = [];
        _authenticationModes = new ListCollectionView(_authenticationTypeList);

        InitAuthenticationModes();

        // Detaches any earlier sub view models and creates fresh ones wired to the password-box
        // and status handlers, then selects the default authentication mode.
        InitAuthViewModels();

        var serverModelList = _settingsService.Settings.ServerList.Select(s => new ServerModel<TServerSetting>(s));
        _serverModels = new List<ServerModel<TServerSetting>>(serverModelList);
        ServerList = new ListCollectionView(_serverModels);
        // Sorting on Alias makes the list alphabetical no matter the order in which entries are
        // stored.
        ServerList.SortDescriptions.Add(new SortDescription("Alias", ListSortDirection.Ascending));

        DefaultServerId = _settingsService.Settings.DefaultServer;
        // Sets IsDefault only on the model whose id equals the stored default id; every other
        // model is cleared.
        MarkSelectedAsDefault(DefaultServerId);
        if (_serverModels.Any())
        {
            // No save prompt can appear here, since _selectedServer is still null. If no entry
            // matches the stored default id, the selection stays null and the else branch below
            // takes the default authentication type.
            var server = _serverModels.FirstOrDefault(_ => _.Id == _settingsService.Settings.DefaultServer);
            SelectedServer = server;
        }

        OpenIdConnectViewModel<TUserSettings, TServerSetting> openIDCViewModel;
        UsernamePasswordViewModel usernamePasswordViewModel;
        // OpenID Connect wins over the AuthenticationType value. The chosen mode's sub view model
        // is built from the stored setting, while the other two start empty.
        if (SelectedServer != null && SelectedServer.Setting.UseOpenIdConnect)
        {
            SelectedAuthenticationMode = new AuthenticationTypeItem(AuthenticationType.OpenIdConnect);
            openIDCViewModel =
                OpenIdConnectViewModel<TUserSettings, TServerSetting>.Create(this, _appHelperService,
                    SelectedServer.Setting);
            usernamePasswordViewModel = UsernamePasswordViewModel.Create(this, null);
            AccessTokenViewModel.Create(this);
        }
        else if (SelectedServer != null && SelectedServer.Setting.AuthenticationType == AuthenticationType.AccessToken)
        {
            SelectedAuthenticationMode = new AuthenticationTypeItem(AuthenticationType.AccessToken);
            openIDCViewModel = OpenIdConnectViewModel<TUserSettings, TServerSetting>.Create(this, _appHelperService);
            usernamePasswordViewModel = UsernamePasswordViewModel.Create(this);
            AccessTokenViewModel.Create(this, SelectedServer.Setting);
        }
        else
        {
            if (SelectedServer != null)
            {
                SelectedAuthenticationMode = new AuthenticationTypeItem(SelectedServer.Setting.AuthenticationType);
                usernamePasswordViewModel =
                    UsernamePasswordViewModel.Create(this, SelectedServer.Setting);
            }
            else
            {
                SelectedAuthenticationMode = new AuthenticationTypeItem(GetDefaultAuthenticationType());
                usernamePasswordViewModel = UsernamePasswordViewModel.Create(this);
            }
            openIDCViewModel = OpenIdConnectViewModel<TUserSettings, TServerSetting>.Create(this, _appHelperService);
            AccessTokenViewModel.Create(this);
        }

        // Copying into the existing instances keeps the objects created in InitAuthViewModels, and
        // their Loaded and StatusUpdate subscriptions, in place.
        UsernamePasswordViewModel.CopyFrom(usernamePasswordViewModel);
        OpenIdConnectViewModel.CopyFrom(openIDCViewModel);


        // Raised by hand because ServerIsSelected is computed and has no setter of its own.
        UpdatePropertyChanged(nameof(ServerIsSelected));
    }

    protected abstract void SetConnectorSpecificSettings(TServerSetting tmpServer);

    /// <summary>
    /// Handles the username view's Loaded event with the new password box. Text typed into the
    /// previous box carries over. If that box is absent or empty, the box gets the selected
    /// server's stored password, or an empty string when nothing is selected.
    /// </summary>
    private void RestorePasswordfromRadPasswordBox(RadPasswordBox radPasswordBox)
    {
        string oldpassword = _usernamePasswordBox?.Password;
        if (string.IsNullOrEmpty(oldpassword)) oldpassword = SelectedServer?.Setting.UsernameCredentials.Password ?? string.Empty;
        _usernamePasswordBox = radPasswordBox;
        _usernamePasswordBox.Password = oldpassword;
    }

    /// <summary>
    /// Same hand-over for the token box. If the old box is empty, it falls back to the selected
    /// server's stored token password, and then to AccessTokenViewModel.UserSecret when that is
    /// empty too.
    /// </summary>
    private void RestorePasswordfromRadPasswordBoxToken(RadPasswordBox radPasswordBox)
    {
        string oldpassword = _accessTokenpasswordBox?.Password;
        if (string.IsNullOrEmpty(oldpassword)) oldpassword = string.IsNullOrEmpty(SelectedServer?.Setting.AccessTokenCredentials.Password) ? this.AccessTokenViewModel.UserSecret : SelectedServer?.Setting.AccessTokenCredentials.Password;
        _accessTokenpasswordBox = radPasswordBox;
        _accessTokenpasswordBox.Password = oldpassword;
    }

    /// <summary>
    /// Subscribed to OpenIdConnectViewModel.StatusUpdate. It clears the version line and shows the
    /// result's error message in green or red depending on IsSuccess.
    /// </summary>
    private void UpdateStatusMessage(OperationResult result)
    {
        VersionMessage = "";
        VersionColor = result.IsSuccess ? Brushes.Green : Brushes.Red;
        Color = result.IsSuccess ? Brushes.Green : Brushes.Red;
        StatusMessage = result.ErrorMessage;
    }

    private void ClearStatusMessage()
    {
        VersionMessage = "";
        VersionColor = Brushes.Green;
        Color = Brushes.Green;
        StatusMessage = string.Empty;
    }

    /// <summary>
    /// ConfirmSave returning false (the user chose Cancel) leaves the window open. Otherwise the
    /// running OpenID Connect tasks and any connection test are stopped before Close is raised.
    /// </summary>
    private void CloseWindow(object _)
    {
        if (ConfirmSave())
        {
            _openIdConnectViewModel?.StopTasks();
            _testConnectionCancellationTokenSource?.Cancel();
            Close = true;
        }
    }

    private bool CanCloseWindow(object _)
    {
        return true;
    }

    public bool ServerIsSelected =>
        SelectedServer != null;

    public bool TestConnectionIsActive
    {
        get => _testConnectionIsActive;
        set => SetProperty(ref _testConnectionIsActive, value);
    }

    public bool Close
    {
        get => _close;
        set => SetProperty(ref _close, value);
    }

    /// <summary>
    /// Re-evaluates this class's commands and the sub view model's commands, and refreshes the
    /// computed ServerIsSelected.
    /// </summary>
    public override void InvalidateCommands()
    {
        base.InvalidateCommands();
        InvalidateCanExecuteCommands();
        UpdatePropertyChanged(nameof(ServerIsSelected));
    }

    protected override void InvalidateCanExecuteCommands()
    {
        base.InvalidateCanExecuteCommands();
        OpenLinkCommand?.RaiseCanExecuteChanged();
        SaveCurrentCommand?.RaiseCanExecuteChanged();
        NewServerCommand?.RaiseCanExecuteChanged();
        RemoveServerCommand?.RaiseCanExecuteChanged();
        SetDefaultCommand?.RaiseCanExecuteChanged();
        TestConnectionCommand?.RaiseCanExecuteChanged();
        CancelTestConnectionCommand?.RaiseCanExecuteChanged();
        OpenIdConnectViewModel?.InvalidateCommands();
    }

    public AccessTokenViewModel AccessTokenViewModel
    {
        get => _accessTokenViewModel;
        set => SetProperty(ref _accessTokenViewModel, value);
    }

    public UsernamePasswordViewModel UsernamePasswordViewModel
    {
        get => _usernamePasswordViewModel;
        set => SetProperty(ref _usernamePasswordViewModel, value);
    }

    public OpenIdConnectViewModel<TUserSettings, TServerSetting> OpenIdConnectViewModel
    {
        get => _openIdConnectViewModel;
        set => SetProperty(ref _openIdConnectViewModel, value);
    }

    public ICollectionView ServerList
    {
        get => _serverList;
        private set => _serverList = value;
    }

    /// <summary>
    /// The setter keeps the view and the auth sub view models in step with the chosen entry.
    /// </summary>
    public ServerModel<TServerSetting> SelectedServer
    {
        get => _selectedServer;
        set
        {
            // When the user cancels the unsaved-changes prompt, the setter returns before storing
            // the value, so the previous server stays selected.
            if (_selectedServer != null && _autoSave &&
                !ConfirmSave()) return;

            // Ids are captured before SetProperty replaces the field; null on either side counts
            // as the empty string.
            string id = value?.Id ?? "";
            string currentSelected = _selectedServer?.Id ?? "";

            if (SetProperty(ref _selectedServer, value))
            {
                // Works on a clone, or on an empty setting when the selection becomes null, so the
                // fields below reset to empty values.
                var selectedServer = _selectedServer?.CloneServerSetting() ?? new TServerSetting();
                ServerUrl = selectedServer.ServerUrl;
                ServerAlias = selectedServer.Alias;
                // Secrets of all three modes, and both password boxes, are wiped before the new
                // entry's credentials are loaded. This stops a password from one server showing
                // under another.
                AccessTokenViewModel?.ClearSecrets();
                if (_accessTokenpasswordBox != null) _accessTokenpasswordBox.Password = string.Empty;
                UsernamePasswordViewModel?.ClearSecrets();
                if (_usernamePasswordBox != null) _usernamePasswordBox.Password = string.Empty;
                OpenIdConnectViewModel?.ClearSecrets();

                // Only the sub view model matching the entry's mode is loaded. For the two
                // password modes the loaded secret is also pushed into the live password box.
                if (selectedServer.UseOpenIdConnect)
                {
                    SelectedAuthenticationMode = new AuthenticationTypeItem(AuthenticationType.OpenIdConnect);
                    var openIDCViewModel = OpenIdConnectViewModel<TUserSettings, TServerSetting>.Create(this,
                        _appHelperService, selectedServer);
                    OpenIdConnectViewModel.CopyFrom(openIDCViewModel);
                }
                else if (selectedServer.AuthenticationType == AuthenticationType.AccessToken)
                {
                    var tokenViewModel = AccessTokenViewModel.Create(this, selectedServer);
                    SelectedAuthenticationMode = new AuthenticationTypeItem(AuthenticationType.AccessToken);
                    AccessTokenViewModel.CopyFrom(tokenViewModel);
                    if (_accessTokenpasswordBox != null)
                        _accessTokenpasswordBox.Password = AccessTokenViewModel.UserSecret;
                }
                else
                {
                    var usernamePasswordViewModel = UsernamePasswordViewModel.Create(this, selectedServer);
                    SelectedAuthenticationMode = new AuthenticationTypeItem(selectedServer.AuthenticationType);
                    UsernamePasswordViewModel.CopyFrom(usernamePasswordViewModel);
                    if (_usernamePasswordBox != null)
                        _usernamePasswordBox.Password = UsernamePasswordViewModel.UserSecret;
                }

                StatusMessage = "";
                VersionMessage = "";

                // Connector-specific fields are re-read only when the id really changes. Replacing
                // an entry with a new model that has the same id does not reload them.
                if (id != currentSelected) ReadSpecificSettings(selectedServer);
            }

            // Runs even when the value was unchanged or the prompt did not apply, so command
            // states always reflect the current selection.
            InvalidateCommands();
        }
    }

    /// <summary>
    /// Returns true when the caller may go on (nothing changed, Yes or No) and false on Cancel or
    /// any other answer.
    /// </summary>
    private bool ConfirmSave()
    {
        // Rebuilds a model from the current view fields. It keeps the selected id, so only content
        // is compared.
        var newServer = CreateOrUpdateFromViewModel();

        if (SelectedServer != null)
        {
            // Copies the credentials returned for the selected setting into the credential kind
            // that matches its type, so the comparison below sees them.
            var currentUser = GetCurrentUsernamePassword();
            if (SelectedServer.Setting.AuthenticationType == AuthenticationType.AccessToken)
            {
                SelectedServer.Setting.AccessTokenCredentials.Set(currentUser.Username, currentUser.Password);
            }
            else
            {
                SelectedServer.Setting.UsernameCredentials.Set(currentUser.Username, currentUser.Password);
            }
            // The prompt appears only when the content differs and saving is currently allowed
            // (not busy and a non-blank URL).
            if (HandleChanged(newServer.Setting, SelectedServer.Setting)
                && SaveCurrentCanExecute(null))
                switch (_dialogService.MessageBox.ShowCancelableQuestion("You have unsaved changes. Do you want to save them now?"))
                {
                    case CustomMessageWindowResult.Yes:
                        // SaveCurrentExecute starts the save and returns without awaiting it, so
                        // the selection change or close goes ahead while the save may still be
                        // running.
                        SaveCurrentExecute(SelectedServer);

                        return true;
                    case CustomMessageWindowResult.No:

                        return true;
                    case CustomMessageWindowResult.Cancel:
                    default:
                        return false;
                }
        }

        return true;
    }

    /// <summary>
    /// Returns whatever FromCredentialManager yields for the selected setting, so it expects
    /// SelectedServer to be non-null.
    /// </summary>
    private UserCredentials GetCurrentUsernamePassword()
    {
        var currentUser = new UserCredentials();

        return SelectedServer.Setting.FromCredentialManager();
    }

    private bool HandleChanged(TServerSetting a, TServerSetting b)
    {
        return !IsContentEqual(a, b);
    }

    public string Title
    {
        get => _title;
        set => SetProperty(ref _title, value);
    }

    /// <summary>
    /// Changing the default id re-evaluates all command states.
    /// </summary>
    public string DefaultServerId
    {
        get => _defaultServerId;
        set
        {
            SetProperty(ref _defaultServerId, value);
            InvalidateCanExecuteCommands();
        }
    }

    /// <summary>
    /// Every URL change is copied into all three auth sub view models, whichever mode is active, so
    /// switching modes keeps the same URL.
    /// </summary>
    public string ServerUrl
    {
        get => _serverUrl;
        set
        {
            SetProperty(ref _serverUrl, value);

            AccessTokenViewModel.ServerUrl = ServerUrl;
            UsernamePasswordViewModel.ServerUrl = ServerUrl;
            OpenIdConnectViewModel.ServerUrl = ServerUrl;

            InvalidateCanExecuteCommands();
        }
    }

    public string ServerAlias
    {
        get => _serverAlias;
        set => SetProperty(ref _serverAlias, value);
    }

    /// <summary>
    /// ShowStatus is recomputed on every set, even when the value did not change; whitespace-only
    /// text such as "  " collapses the status line.
    /// </summary>
    public string StatusMessage
    {
        get => _statusMessage;
        set
        {
            SetProperty(ref _statusMessage, value);

            ShowStatus = string.IsNullOrWhiteSpace(StatusMessage) ? Visibility.Collapsed : Visibility.Visible;
        }
    }

    /// <summary>
    /// Unlike StatusMessage, ShowVersion is updated only when the text actually changed.
    /// </summary>
    public string VersionMessage
    {
        get => _versionMessage;
        set
        {
            if (SetProperty(ref _versionMessage, value))
                ShowVersion = string.IsNullOrWhiteSpace(VersionMessage) ? Visibility.Collapsed : Visibility.Visible;
        }
    }

    public string HelpPageUri
    {
        get => _helpPageUri;
        set => SetProperty(ref _helpPageUri, value);
    }

    public Visibility ShowStatus
    {
        get => _showStatus;
        set => SetProperty(ref _showStatus, value);
    }

    public Visibility ShowVersion
    {
        get => _showVersion;
        set => SetProperty(ref _showVersion, value);
    }

    public bool ShowHelpPageLink
    {
        get => _showHelpPageLink;
        set => SetProperty(ref _showHelpPageLink, value);
    }

    public SolidColorBrush Color
    {
        get => _color;
        set => SetProperty(ref _color, value);
    }

    public SolidColorBrush VersionColor
    {
        get => _versionColor;
        set => SetProperty(ref _versionColor, value);
    }

    /// <summary>
    /// Flags the test as active for its whole run. The finally block clears the flag and
    /// re-evaluates commands on every exit path, including the early returns below.
    /// </summary>
    private async Task HandleTestConnectionAsync()
    {
        TestConnectionIsActive = true;
        try
        {
            // A new source per run, so an earlier cancellation cannot affect this test.
            _testConnectionCancellationTokenSource = new CancellationTokenSource();
            IServerViewModel currentConnectionViewModel;
            // None and UsernameAndPassword share the username view model. Any other mode, Windows
            // for example, throws NotSupportedException.
            switch (SelectedAuthenticationMode.AuthType)
            {
                case AuthenticationType.None:
                case AuthenticationType.UsernameAndPassword:
                    currentConnectionViewModel = UsernamePasswordViewModel;
                    break;
                case AuthenticationType.AccessToken:
                    currentConnectionViewModel = AccessTokenViewModel;
                    break;
                case AuthenticationType.OpenIdConnect:
                    currentConnectionViewModel = OpenIdConnectViewModel;
                    break;
                default:
                    throw new NotSupportedException($"{SelectedAuthenticationMode}");
            }

            // An invalid sub view model ends the test quietly, without a message.
            if (!currentConnectionViewModel.IsValid)
            {
                return;
            }

            try
            {
                VersionMessage = "";
                VersionColor = Brushes.Red;
                StatusMessage = "";

                // The wait cursor lasts until this inner try block ends, including the awaited
                // validation.
                using var _ = _appHelperService.ShowWaitCursor(this);

                // A URL without an http or https scheme, such as "server.local", stops the test
                // with a message and hides the help link.
                if (!IsValidUrl(currentConnectionViewModel.ServerUrl))
                {
                    VersionMessage = "Not a valid URL. Please check URL.";
                    ShowHelpPageLink = false;
                    return;
                }


                // The throwaway setting reuses the selected id and the current mode. It takes
                // timeout and SSL handling from the active server, plus connector fields and
                // credentials from the live view model, without touching the stored entry.
                var testServerSetting = CreateSettingsFromViewModel();

                SetTechnicalIdAndTimeout(testServerSetting);
                SetConnectorSpecificSettings(testServerSetting);
                switch (testServerSetting.AuthenticationType)
                {
                    case AuthenticationType.None:
                    case AuthenticationType.UsernameAndPassword:
                        testServerSetting.UsernameCredentials.Set(UsernamePasswordViewModel.Username,
                            UsernamePasswordViewModel.UserSecret);
                        break;
                    case AuthenticationType.AccessToken:
                        testServerSetting.AccessTokenCredentials.Set(AccessTokenViewModel.Username,
                            AccessTokenViewModel.UserSecret);
                        break;
                    case AuthenticationType.OpenIdConnect:
                        // For OpenID Connect the configuration is applied through SetOpenIdConfig
                        // and also set on the OpenIdConnect member.
                        testServerSetting.SetOpenIdConfig(OpenIdConnectViewModel.GetSetting());
                        testServerSetting.OpenIdConnect.Set(OpenIdConnectViewModel.GetSetting());
                        break;
                    default:
                        throw new NotSupportedException($"{SelectedAuthenticationMode}");
                }   


                // Reporting the outcome is up to the derived implementation. The helpers
                // CheckValidateResult and IsServerInfoValid are there for it to set the status and
                // version lines.
                await ValidateCredentialsAsync(testServerSetting, _testConnectionCancellationTokenSource.Token);
            }
            catch (Exception e)
            {
                _logger.Error(e, "error validating credentials.");
            }
        }
        finally
        {
            TestConnectionIsActive = false;
           InvalidateCommands();
        }
    }

    /// <summary>
    /// true produces the "created" message, false the "updated" one.
    /// </summary>
    private async Task SaveServerAsync(bool ishere)
    {
        await _dialogService.MessageBox.ShowInfoAsync(ishere ? "Configuration successfully created."
                : "Configuration successfully updated.");
    }

    /// <summary>
    /// A view over the list of supported authentication types.
    /// </summary>
    public ICollectionView AuthenticationModes => _authenticationModes;
    public AuthenticationTypeItem SelectedAuthenticationMode
    {
        get => _selectedAuthenticationMode;
        set
        {
            // A mode change clears the status line and re-evaluates commands, since
            // TestConnectionCanExecute depends on the mode.
            if (SetProperty(ref _selectedAuthenticationMode, value))
            {
                ClearStatusMessage();
                InvalidateCommands();
            }
        }
    }
    protected ObservableCollection<AuthenticationTypeItem> _authenticationTypeList;
    private readonly ICollectionView _authenticationModes;
    protected AuthenticationTypeItem _selectedAuthenticationMode;
    protected abstract IEnumerable<AuthenticationType> GetSupportedAuthenticationTypes();
    protected abstract AuthenticationType GetDefaultAuthenticationType();

    /// <summary>
    /// Clearing first means repeated calls rebuild the list instead of appending duplicates.
    /// </summary>
    protected void InitAuthenticationModes()
    {
        _authenticationTypeList.Clear();
        foreach (var item in GetSupportedAuthenticationTypes())
        {
            _authenticationTypeList.Add(new AuthenticationTypeItem(item));
        }
    }

    protected bool IsUrlValid(string url)
    {
        return Uri.TryCreate(url, UriKind.Absolute, out Uri uriResult)
            && (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps);
    }

    /// <summary>
    /// Handlers are detached from the old instances before new ones are created and wired. Without
    /// this, old instances would keep updating the password boxes and the status line.
    /// </summary>
    protected void InitAuthViewModels()
    {
        if (UsernamePasswordViewModel != null)
        {
            UsernamePasswordViewModel.ClearSecrets();
            UsernamePasswordViewModel.Loaded -= RestorePasswordfromRadPasswordBox;
            _usernamePasswordBox?.Clear();
        }
        UsernamePasswordViewModel = UsernamePasswordViewModel.Create(this);
        UsernamePasswordViewModel.Loaded += RestorePasswordfromRadPasswordBox;

        if (AccessTokenViewModel != null)
        {
            AccessTokenViewModel.ClearSecrets();
            AccessTokenViewModel.Loaded -= RestorePasswordfromRadPasswordBoxToken;
            _accessTokenpasswordBox?.Clear();
        }
        AccessTokenViewModel = AccessTokenViewModel.Create(this);
        AccessTokenViewModel.Loaded += RestorePasswordfromRadPasswordBoxToken;

        if (OpenIdConnectViewModel != null)
        {
            OpenIdConnectViewModel.ClientSecret = string.Empty;
            OpenIdConnectViewModel.StatusUpdate -= UpdateStatusMessage;
        }
        OpenIdConnectViewModel = OpenIdConnectViewModel<TUserSettings, TServerSetting>.Create(this, _appHelperService);
        OpenIdConnectViewModel.StatusUpdate += UpdateStatusMessage;

        // Picks the list entry for the default type. If the derived class does not list that type
        // as supported, this is null and TestConnectionCanExecute returns false.
        SelectedAuthenticationMode = _authenticationTypeList.FirstOrDefault(a => a.AuthType == GetDefaultAuthenticationType());
    }

    /// <summary>
    /// Example: a failed result whose message contains "A task was canceled." shows "Test
    /// Connection: Aborted." in red. A successful result shows the success resource text in green.
    /// </summary>
    protected void CheckValidateResult(ValidationResult validationResult)
    {
        if (validationResult.State != ValidationResult.ConnectionState.Successful && (validationResult.Message?.Contains(TASK_CANCELLED_ERROR) ?? false))
        {
            // a cancel exception leaked down to here. We ignore that
            validationResult.Message = "Aborted.";
        }

        StatusMessage = "Test Connection: " + (validationResult.State == ValidationResult.ConnectionState.Successful
            ? Resources.MsgCbConnectionOk
            : validationResult.Message);
        Color = validationResult.State == ValidationResult.ConnectionState.Successful ? Brushes.Green : Brushes.Red;
    }

    /// <summary>
    /// The first failing check wins. An invalid server shows its own message and help-link
    /// settings; a supported-version failure shows the formatted version with a forced help link.
    /// Returns true only when both checks pass.
    /// </summary>
    protected bool IsServerInfoValid(IServerInfo serverInfo)
    {
        if (!serverInfo.IsValid)
        {
            VersionMessage = serverInfo.ServerMessage;
            ShowHelpPageLink = serverInfo.ShowHelpPageLink;
            HelpPageUri = serverInfo.HelpPageUri;
            return false;
        }

        if (!serverInfo.IsSupportedVersion)
        {
            VersionMessage = "Version: " + serverInfo.ServerVersion.ToUsableString() +
                             ". This server version is not supported. For supported versions check our";
            HelpPageUri = serverInfo.HelpPageUri;
            ShowHelpPageLink = true;
            return false;
        }

        return true;
    }

    /// <summary>
    /// Same rule as IsUrlValid, and it logs a debug line. It is used by the test path and by
    /// OpenUrlExecute.
    /// </summary>
    public bool IsValidUrl(string url)
    {
        _logger.Debug("Checking if the string is a valid URL.");

        var hasValidScheme = Uri.TryCreate(url, UriKind.Absolute, out var uTest) && (uTest.Scheme == Uri.UriSchemeHttp || uTest.Scheme == Uri.UriSchemeHttps);
        return hasValidScheme;
    }

    /// <summary>
    /// Dereferences SelectedServer, so a selection is required. A blank model alias is replaced by
    /// the server URL, which is also pushed into ServerAlias.
    /// </summary>
    protected virtual void StoreSpecificSettings()
    {
        if (string.IsNullOrWhiteSpace(SelectedServer.Alias))
        {
            SelectedServer.Setting.Alias = SelectedServer.Setting.ServerUrl;
            ServerAlias = SelectedServer.Setting.Alias;
        }
    }
    /// <summary>
    /// Hook for derived classes to load connector fields. The selection setter calls it only when
    /// the selected id changes.
    /// </summary>
    protected virtual void ReadSpecificSettings(TServerSetting serverSetting)
    {
    }

    /// <summary>
    /// Called without an argument it builds a new model; called with one it changes that model's
    /// setting in place. Only the credential kind of the active mode is kept, and the other kinds
    /// are reset.
    /// </summary>
    protected virtual ServerModel<TServerSetting> CreateOrUpdateFromViewModel(ServerModel<TServerSetting> server = null)
    {
        if (server == null) server = new ServerModel<TServerSetting>(CreateSettingsFromViewModel());
        SetTechnicalIdAndTimeout(server.Setting);
        if (SelectedAuthenticationMode.AuthType == AuthenticationType.OpenIdConnect)
        {
            server.Setting.SetOpenIdConfig(OpenIdConnectViewModel.GetSetting());
            
            server.Setting.UsernameCredentials.Reset();
            server.Setting.AccessTokenCredentials.Reset();
        }
        else if (SelectedAuthenticationMode.AuthType == AuthenticationType.AccessToken)
        {
            // The live password box wins when it has text; otherwise the view model's secret is
            // used.
            string pass = _accessTokenpasswordBox != null ? (string.IsNullOrEmpty(_accessTokenpasswordBox.Password) ? AccessTokenViewModel.UserSecret : _accessTokenpasswordBox.Password) : AccessTokenViewModel.UserSecret;
            server.Setting.AccessTokenCredentials.Set(AccessTokenViewModel.Username, pass);
            server.Setting.OpenIdConnect?.Reset();
        }
        else
        {
            string pass = _usernamePasswordBox != null ? (string.IsNullOrEmpty(_usernamePasswordBox.Password) ? UsernamePasswordViewModel.UserSecret : _usernamePasswordBox.Password) : UsernamePasswordViewModel.UserSecret;
            server.Setting.UsernameCredentials.Set(UsernamePasswordViewModel.Username,
                pass);
            server.Setting.OpenIdConnect?.Reset();
        }

        // Mode, URL and alias are written after the credentials, and connector-specific settings
        // last so a derived class can see the final values.
        server.Setting.AuthenticationType = SelectedAuthenticationMode.AuthType;
        server.Setting.ServerUrl = ServerUrl;
        server.Setting.Alias = ServerAlias;

        SetConnectorSpecificSettings(server.Setting);

        return server;
    }

    private void SaveCurrentExecute(object _)
    {
        Sharpnado.Tasks.TaskMonitor.Create(SaveCurrentAsync());
    }

    /// <summary>
    /// Saves the view into the selected entry, or into a new one, and keeps the list and the
    /// default flags in step.
    /// </summary>
    private async Task SaveCurrentAsync()
    {
        // Blocks the save when a different configuration already has this URL and alias; matching
        // the entry being edited is allowed.
        var duplicate = _settingsService.FindServerByUrlAndAlias(_settingsService.Settings, ServerUrl, ServerAlias);
        if (duplicate != null && duplicate.Id != SelectedServer?.Id)
        {
            await _dialogService.MessageBox.ShowWarningAsync($"The entered server url is already in use by configuration \"{duplicate.Alias}\".");
            return;
        }

        var current = CreateOrUpdateFromViewModel(SelectedServer);
        // Checked before saving, so the confirmation can say "created" or "updated".
        var isNew = _settingsService.FindServerById(_settingsService.Settings, current.Id) == null;
        using (var scope = _appHelperService.ShowWaitCursor(this))
        {
            current.Setting.SetCredentialManagerId();

            StoreSpecificSettings();

            await _settingsService.SaveSettingsAsync(current.Setting);

            // Restores the prompt for later selection changes.
            _autoSave = true;

            var existing = _serverModels.FirstOrDefault(_ => _.Id == current.Id);
            if (existing == null)
            {
                _serverModels.Add(current);
                // The first entry ever added is marked as default automatically.
                if (_serverModels.Count == 1)
                {
                    _serverModels.MarkDefault(current.Id);
                }
            }
            else
            {
                // replace entry by freshly created one
                int index = _serverModels.IndexOf(existing);
                // Keeps the list position, so only Refresh is needed to show the new content.
                _serverModels[index] = current;
            }

            _settingsService.SetDefaultServerAsActive(_settingsService.Settings);
        }

        // Marshalled through the helper, since this code runs after an await.
        _appHelperService.InvokeOnUIThread(() => ServerList?.Refresh());

        await SaveServerAsync(isNew);

        InvalidateCanExecuteCommands();
    }

    /// <summary>
    /// Save needs a non-blank URL and no busy state; the same check gates the unsaved-changes
    /// prompt.
    /// </summary>
    private bool SaveCurrentCanExecute(object _)
    {
        return !IsBusy && !string.IsNullOrWhiteSpace(ServerUrl);
    }

    private void SetDefaultExecute(object _)
    {
        Sharpnado.Tasks.TaskMonitor.Create(SetDefaultAsync());
    }

    /// <summary>
    /// The IsDefault flags change in memory before the setting is persisted; the wait cursor covers
    /// both steps.
    /// </summary>
    private async Task SetDefaultAsync()
    {
        using (var scope = _appHelperService.ShowWaitCursor(this))
        {
            MarkSelectedAsDefault(SelectedServer.Id);
            await _settingsService.SetDefaultServerAsync(SelectedServer.Setting);
        }

        await _dialogService.MessageBox.ShowInfoAsync($"\"{SelectedServer.Alias}\" is now the default configuration.");

        InvalidateCanExecuteCommands();
    }

    /// <summary>
    /// Only exact id matches are flagged, so a null or unknown id leaves every entry unflagged.
    /// </summary>
    private void MarkSelectedAsDefault(string defaultServerId)
    {
        foreach (var modelEntry in _serverModels)
        {
            modelEntry.IsDefault = modelEntry.Id == defaultServerId;
        }
    }

    private bool SetDefaultCanExecute(object _)
    {
        return !IsBusy && SelectedServer != null && _serverModels.Any();
    }

    private void RemoveServerExecute(object _)
    {
        Sharpnado.Tasks.TaskMonitor.Create(RemoveServerAsync());
    }

    /// <summary>
    /// Any answer other than Yes only re-evaluates commands.
    /// </summary>
    private async Task RemoveServerAsync()
    {
        var result = await _dialogService.MessageBox.ShowQuestionAsync("Remove selected server configuration?");
        if (result != CustomMessageWindowResult.Yes)
        {
            InvalidateCanExecuteCommands();
            return;
        }

        using (var scope = _appHelperService.ShowWaitCursor(this))
        {
            await _settingsService.DeleteServerFromSettingsAsync(SelectedServer.Setting);
            // Suppresses ConfirmSave while the next entry is selected, so the removed entry is not
            // offered for saving.
            _autoSave = false;

            // The model is found by id before the selection moves on.
            var found = _serverModels.FirstOrDefault(_ => _.Id == SelectedServer.Id);
            _serverModels.Remove(found);

            // Selects the first remaining entry in list order, or null when the list is now empty.
            SelectedServer = _serverModels.FirstOrDefault();
            _appHelperService.InvokeOnUIThread(() => ServerList?.Refresh());
            _autoSave = true;
        }
       
        await _dialogService.MessageBox.ShowInfoAsync("Configuration has been removed.");

        InvalidateCanExecuteCommands();
    }

    private bool RemoveServerCanExecute(object _)
    {
        return !IsBusy && SelectedServer != null && _serverModels.Any();
    }

    private bool NewServerCanExecute(object _)
    {
        return !IsBusy;
    }

    /// <summary>
    /// Setting the selection can ask to save the current entry first. If the selection changed,
    /// InitAuthViewModels then replaces the auth view models and resets the mode to the default.
    /// </summary>
    private void NewServerExecute(object _)
    {
        var newServer = new ServerModel<TServerSetting>(new TServerSetting());
        SelectedServer = newServer;
        // Reference equality tells whether the assignment went through; after a Cancel the old
        // selection remains and its auth view models are left as they are.
        if (SelectedServer == newServer) InitAuthViewModels();
        InvalidateCanExecuteCommands();
    }

    private void OpenUrlExecute(object _)
    {
        if (IsValidUrl(ServerUrl))
        {
            using var scope = _appHelperService.ShowWaitCursor(this);
            
            // Shell execution hands the URL to the system's default handler, such as a browser.
            var ps = new ProcessStartInfo(ServerUrl)
            {
                UseShellExecute = true
            };
            Process.Start(ps);
            VersionMessage = "";
        }
        else
        {
            // The URL is checked the same way as in the test path; an invalid URL shows the
            // message in red and hides the help link.
            VersionMessage = "Not a valid URL. Maybe you forgot the URL Prefix?";
            VersionColor = Brushes.Red;
            ShowHelpPageLink = false;
            InvalidateCanExecuteCommands();
        }
    }

    /// <summary>
    /// Returns false while no mode is selected. Otherwise it needs no busy state, a non-blank URL
    /// and a valid sub view model for the mode, using the same mapping as
    /// HandleTestConnectionAsync.
    /// </summary>
    private bool TestConnectionCanExecute(object _)
    {
        if (SelectedAuthenticationMode == null)
        {
            return false;
        }

        IServerViewModel currentConnectionViewModel;
        switch (SelectedAuthenticationMode.AuthType)
        {
            case AuthenticationType.None:
            case AuthenticationType.UsernameAndPassword:
                currentConnectionViewModel = UsernamePasswordViewModel;
                break;
            case AuthenticationType.AccessToken:
                currentConnectionViewModel = AccessTokenViewModel;
                break;
            case AuthenticationType.OpenIdConnect:
                currentConnectionViewModel = OpenIdConnectViewModel;
                break;
            default:
                throw new NotSupportedException($"{SelectedAuthenticationMode}");
        }

        return !IsBusy && !string.IsNullOrWhiteSpace(ServerUrl) && currentConnectionViewModel.IsValid;
    }

    private void TestConnectionExecute(object _)
    {
        Sharpnado.Tasks.TaskMonitor.Create(HandleTestConnectionAsync());
    }

    private bool CancelTestConnectionCanExecute(object _)
    {
        return IsBusy;
    }

    /// <summary>
    /// Clears the busy state and re-evaluates commands before signalling the token.
    /// </summary>
    private void CancelTestConnectionExecute(object _)
    {
        IsBusy = false;
        InvalidateCommands();
        _testConnectionCancellationTokenSource?.Cancel();
    }

    /// <summary>
    /// Only URL, id and mode are set. The id stays the selected entry's, or is a new GUID string
    /// when nothing is selected, so a rebuilt setting compares against the same entry.
    /// </summary>
    private TServerSetting CreateSettingsFromViewModel()
    {
        var newServer = new TServerSetting
        {
            ServerUrl = ServerUrl,
            Id = SelectedServer?.Id ?? Guid.NewGuid().ToString(),
            AuthenticationType = SelectedAuthenticationMode.AuthType
        };

        return newServer;
    }

    /// <summary>
    /// Compares URL and alias, then the OpenID Connect flag, then only the credential kind chosen
    /// by the source's mode. Example: a source using AccessToken and a target using
    /// UsernameAndPassword, with the same URL, alias and access token credentials, count as equal.
    /// </summary>
    protected virtual bool IsContentEqual(TServerSetting source, TServerSetting target)
    {
        source ??= new TServerSetting();
        target ??= new TServerSetting();

        var result = source.ServerUrl == target.ServerUrl &&
                     source.Alias == target.Alias;

        var authenticationTypeEqual = source.UseOpenIdConnect == target.UseOpenIdConnect;

        bool val1, val2, val3;

        if (source.UseOpenIdConnect)
        {
            val1 = IsContentEqual(source.OpenIdConnect, target.OpenIdConnect);
            val2 = true;
            val3 = true;
        }
        else
        {
            if (source.AuthenticationType == AuthenticationType.AccessToken)
            {
                val3 = IsContentEqual(source.AccessTokenCredentials, target.AccessTokenCredentials);
                val1 = true;
                val2 = true;
            }
            else
            {
                val2 = IsContentEqual(source.UsernameCredentials, target.UsernameCredentials);
                val1 = true;
                val3 = true;
            }
        }

        result &= authenticationTypeEqual && val2 && val3 && val1;

        return result;
    }

    /// <summary>
    /// Null on either side counts as empty credentials; both username and password must match.
    /// </summary>
    private bool IsContentEqual(IUserNameConfig a, IUserNameConfig b)
    {
        a ??= new UserCredentials();
        b ??= new UserCredentials();
        return a.Username == b.Username && a.Password == b.Password;
    }

    /// <summary>
    /// Client secret, well-known URL and client id are always compared. When the source has no
    /// well-known URL, the authorization and token endpoint URLs must match as well.
    /// </summary>
    private bool IsContentEqual(IOpenIdConnectConfig a, IOpenIdConnectConfig b)
    {
        a ??= new OpenIdConnectConfig();
        b ??= new OpenIdConnectConfig();

        var fieldComparesResult = a.ClientSecret == b.ClientSecret && a.WellKnownEndpointUrl == b.WellKnownEndpointUrl;
        fieldComparesResult =
            fieldComparesResult && a.ClientId == b.ClientId;

        //for IDP does not support .well.known, use direct url
        if (string.IsNullOrEmpty(a.WellKnownEndpointUrl))
        {
            fieldComparesResult =
                fieldComparesResult && a.AuthorizationEndpointUrl == b.AuthorizationEndpointUrl &&
                a.TokenEndpointUrl == b.TokenEndpointUrl;
        }

        return fieldComparesResult;
    }

    /// <summary>
    /// Without an active server, the setting gets a three-minute timeout with SSL validation on.
    /// Otherwise timeout and SSL handling are copied from the active server.
    /// </summary>
    private void SetTechnicalIdAndTimeout(TServerSetting a)
    {
        if (_settingsService.Settings.ActiveServer == null)
        {
            a.Timeout = TimeSpan.FromMinutes(3);
            a.DisableSslValidation = false;        
        }
        else
        {
            a.Timeout = _settingsService.Settings.ActiveServer.Timeout;
            a.DisableSslValidation = _settingsService.Settings.ActiveServer.DisableSslValidation;
        }
    }
}

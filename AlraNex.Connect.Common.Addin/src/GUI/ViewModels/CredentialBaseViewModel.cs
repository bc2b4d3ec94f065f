/*
 * Holds the shared state for credential entry forms: username, secret, server URL and whether a
 * password button is shown. The view passes the password box control itself as the command
 * parameter. The password-changed command copies the typed password into UserSecret, and the
 * loaded command forwards the control to handlers of Loaded. Derived classes decide IsValid, and
 * InvalidateCanExecuteCommands re-announces IsValid and then asks the busy view model given at
 * construction to re-poll its commands.
 */
using System;
using Telerik.Windows.Controls;
using AlraNex.Connect.Common.Addin.GUI.Contracts;
using AlraNex.Connect.Common.Controls.ViewModels;
using NLog;

namespace AlraNex.Connect.Common.Addin.GUI.ViewModels;

public abstract class CredentialBaseViewModel : ViewModelBase, ICredentialViewModel, IServerViewModel
{
    /// <summary>
    /// Static, so every derived instance writes through the one logger named after this class.
    /// </summary>
    protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();
    private readonly IBusyViewModel busyViewModel;
    private readonly DelegateCommand<RadPasswordBox> loadedCommand;
    private readonly DelegateCommand<RadPasswordBox> passwordChangedCommand;
    /// <summary>
    /// Backing delegate for Loaded; it is null until the first handler is added, and OnLoaded reads
    /// it.
    /// </summary>
    private Action<RadPasswordBox> _loaded;
    private string username;
    private string userSecret;
    private string serverUrl;
    private bool showPasswordButton;

    public CredentialBaseViewModel(IBusyViewModel busyViewModel, bool showPasswordButton)
    {
        this.busyViewModel = busyViewModel;
        // Username and secret start as empty strings rather than null, while ServerUrl is left
        // null until set.
        this.UserSecret = "";
        this.Username = "";
        this.loadedCommand = new DelegateCommand<RadPasswordBox>(this.ExecuteLoaded);
        this.passwordChangedCommand = new DelegateCommand<RadPasswordBox>(PasswordChanged);
        this.ShowPasswordButton = showPasswordButton;
    }

    /// <summary>
    /// The secret is read from the control passed as the command parameter, so the view must bind
    /// the command parameter to the password box itself.
    /// </summary>
    private void PasswordChanged(RadPasswordBox passwordBox)
    {
        this.UserSecret = passwordBox.Password;
    }

    private void ExecuteLoaded(RadPasswordBox passwordBox)
    {
        this.OnLoaded(passwordBox);
    }

    public event Action<RadPasswordBox> Loaded
    {
        add
        {
            Action<RadPasswordBox> temp = _loaded;
            Action<RadPasswordBox> wasValue;

            // Lock-free add: combine onto a snapshot and swap it in only if _loaded still equals
            // that snapshot; if another thread changed it meanwhile, CompareExchange returns the
            // newer value and the loop retries with it.
            do
            {
                wasValue = temp;
                temp = System.Threading.Interlocked.CompareExchange(ref _loaded, (Action<RadPasswordBox>)Delegate.Combine(wasValue, value), wasValue);
            }
            while (temp != wasValue);
        }
        remove
        {
            Action<RadPasswordBox> temp = _loaded;
            Action<RadPasswordBox> wasValue;

            // Same retry loop as add, using Delegate.Remove; removing a handler that was never
            // added leaves the list unchanged, so the loop ends after one pass.
            do
            {
                wasValue = temp;
                temp = System.Threading.Interlocked.CompareExchange(ref _loaded, (Action<RadPasswordBox>)Delegate.Remove(wasValue, value), wasValue);
            }
            while (temp != wasValue);
        }
    }


    public DelegateCommand<RadPasswordBox> LoadedCommand
    {
        get { return this.loadedCommand; }
    }

    public DelegateCommand<RadPasswordBox> PasswordChangedCommand
    {
        get { return this.passwordChangedCommand; }
    }

    private void OnLoaded(RadPasswordBox passwordBox)
    {
        // The null-conditional reads _loaded once, so a handler removed on another thread between
        // check and call cannot cause a null invocation.
        _loaded?.Invoke(passwordBox);
    }

    public string Username
    {
        get
        {
            return this.username;
        }
        set
        {
            this.SetProperty(ref this.username, value);
        }
    }

    public virtual string UserSecret
    {
        get
        {
            return this.userSecret;
        }
        set
        {
            this.SetProperty(ref this.userSecret, value);
        }
    }

    public string ServerUrl
    {
        get
        {
            return this.serverUrl;
        }
        set
        {
            this.SetProperty(ref this.serverUrl, value);
        }
    }

    public bool ShowPasswordButton
    {
        get
        {
            return this.showPasswordButton;
        }
        set
        {
            this.SetProperty(ref this.showPasswordButton, value);
        }
    }

    protected override void InvalidateCanExecuteCommands()
    {
        // If any of the relevant properties change we need to notify the IsValid property
        this.UpdatePropertyChanged(nameof(this.IsValid));
        // then we request all commands to be polled for CanExecute()
        this.busyViewModel.InvalidateCommands();
    }

    public abstract bool IsValid { get; }

    /// <summary>
    /// Only the secret is cleared; username and server URL are kept, and overrides may clear more.
    /// </summary>
    public virtual void ClearSecrets()
    {
        this.UserSecret = string.Empty;
    }

    /// <summary>
    /// Values go through the property setters, so the same setter logic runs as for user edits.
    /// </summary>
    public void CopyFrom(ICredentialViewModel sourceModel)
    {
        this.ServerUrl = sourceModel.ServerUrl;
        this.Username = sourceModel.Username;
        this.UserSecret = sourceModel.UserSecret;

        // The button shows only when the source has no server URL, e.g. null, "" or "  " gives
        // true, while a non-blank URL gives false.
        this.ShowPasswordButton = string.IsNullOrWhiteSpace(sourceModel.ServerUrl);
    }
}

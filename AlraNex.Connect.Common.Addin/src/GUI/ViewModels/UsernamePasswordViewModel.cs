/*
 * Credential form model for server URL, user name and secret; the private constructor forces
 * creation through Create, which picks create or edit mode.
 */
using System;
using AlraNex.Connect.Common.Addin.GUI.Contracts;
using AlraNex.Connect.Common.Addin.Settings;
using AlraNex.Connect.Common.Settings;

namespace AlraNex.Connect.Common.Addin.GUI.ViewModels;

public class UsernamePasswordViewModel : CredentialBaseViewModel
{
    private UsernamePasswordViewModel(IBusyViewModel busyViewModel, bool createMode)
        : base(busyViewModel, createMode)
    {
    }

    public override Boolean IsValid
    {
        // All three fields must hold non-whitespace text.
        get { return !String.IsNullOrWhiteSpace(this.ServerUrl) && !String.IsNullOrWhiteSpace(this.Username) && !String.IsNullOrWhiteSpace(this.UserSecret); }
    }

    public static UsernamePasswordViewModel Create(IBusyViewModel busyViewModel, IServerSetting serverSettings = null)
    {
        // No settings or a blank server URL means a new connection, so an empty form in create
        // mode is returned.
        if (serverSettings == null || String.IsNullOrWhiteSpace(serverSettings.ServerUrl))
        {
            return new UsernamePasswordViewModel(busyViewModel, true);
        }

        // Otherwise the form opens in edit mode, filled with the user name and password that
        // FromCredentialManager returns for these settings.
        var creds = serverSettings.FromCredentialManager();
        return new UsernamePasswordViewModel(busyViewModel, false)
        {
            Username = creds.Username,
            UserSecret = creds.Password,
            ServerUrl = serverSettings.ServerUrl
        };
    }
}

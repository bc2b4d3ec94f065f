/*
 * Reads and deletes credentials in the Windows Credential Manager through CredentialStore, keyed
 * by a credential id. The server-setting overload picks the key: its CredentialManagerId when set,
 * otherwise its server URL.
 */
using AlraNex.Connect.Common.ApiConnector.Settings.Credentials;
using AlraNex.Connect.Common.Settings;

namespace AlraNex.Connect.Common.Addin.Settings;

public static class CommonExtensionMethods
{
    public static UserCredentials FromCredentialManager(string credentialId)
    {
        var credential = AlraNex.Connect.Common.Addin.Authentication.CredentialStore.LoadFromWindowsCredentialManager(credentialId);
        return credential.UserCredentials;
    }

    public static void RemoveCredentialManager(string credentialId)
    {
        AlraNex.Connect.Common.Addin.Authentication.CredentialStore.DeleteWindowsCredentialManager(credentialId);
    }

    public static UserCredentials FromCredentialManager(this IServerSetting serverSettings)
    {
        var credential = new UserCredentials();
        // A null or empty CredentialManagerId falls back to the URL, and a null URL becomes an
        // empty key.
        if (string.IsNullOrEmpty(serverSettings.CredentialManagerId))
        {
            credential = FromCredentialManager(serverSettings.ServerUrl ?? "");
        }
        else
        {
            credential = FromCredentialManager(serverSettings.CredentialManagerId);
        }

        return credential;
    }
}

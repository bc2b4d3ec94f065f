/*
 * Saves a username and a password or token in the Windows Credential Manager as a generic
 * credential under a target id, removes it, and reads it back into a UserCredentials holder. The
 * static methods share no state. A caller must use the same target id for saving, deleting and
 * loading.
 */
using System.Linq;
using System.Net;

using AdysTech.CredentialManager;

using AlraNex.Connect.Common.ApiConnector.Settings.Credentials;

namespace AlraNex.Connect.Common.Addin.Authentication {
  public class CredentialStore {
    public UserCredentials UserCredentials { get => userCredentials; set => userCredentials = value; }

    private UserCredentials userCredentials = new UserCredentials();

    public static void SaveToWindowsCredentialManager(string username, string passwordOrToken, string credentialTargetId) {
      NetworkCredential credential = new NetworkCredential(username, passwordOrToken);
      // Persistence.LocalMachine keeps the entry for later logon sessions on this machine. Saving
      // again under the same target id replaces the stored pair.
      CredentialManager.SaveCredentials(
          credentialTargetId,
          credential,
          CredentialType.Generic,
          false,
          Persistence.LocalMachine
      );
    }

    public static void DeleteWindowsCredentialManager(string credentialTargetId) {
      // Any exception during the lookup or the removal is swallowed, so deleting a missing id does
      // nothing.
      try {
        var credential = CredentialManager.GetICredential(credentialTargetId, CredentialType.Generic);
        if (credential != null) {
          CredentialManager.RemoveCredentials(
              credentialTargetId,
              CredentialType.Generic
          );
        }
      } catch { }
    }

    /// <summary>
    /// Load a CredentialStore from the WindowsCredentialManager
    /// </summary>
    public static CredentialStore LoadFromWindowsCredentialManager(string credentialTargetId) {
      var credStore = new CredentialStore();
      // A null or empty id returns an empty store without calling the Credential Manager.
      if (string.IsNullOrEmpty(credentialTargetId))
        return credStore;

      var credential = CredentialManager.GetCredentials(
        credentialTargetId,
        CredentialType.Generic
      );

      // When no entry exists, the store keeps the default UserCredentials instance created with
      // it.
      if (credential != null) {
        credStore.UserCredentials.Username = credential.UserName;
        credStore.UserCredentials.Password = credential.Password;
      }
      return credStore;
    }
  }
}

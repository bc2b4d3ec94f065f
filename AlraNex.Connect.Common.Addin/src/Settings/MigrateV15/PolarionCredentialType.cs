using System.Runtime.CompilerServices;

namespace AlraNex.Connect.Common.Addin.Settings.MigrateV15;

/// <summary>
/// Represents the credential type.
/// </summary>
public enum PolarionCredentialType
{
    /// <summary>
    /// Username and password.
    /// </summary>
    UsernameAndPassword,

    /// <summary>
    /// Access token.
    /// </summary>
    AccessToken
}

using System;

namespace AlraNex.Connect.Common.Addin.Licensing;

/// <summary>
/// Encapsulates the licensing status and related actions.
/// </summary>
public interface IAddinLicensing
{
    /// <summary>
    /// Gets a value indicating whether a valid license is currently present.
    /// </summary>
    bool IsLicenseValid { get; }

    /// <summary>
    /// Notify to the UI that the license State was updated.
    /// </summary>
    event Action LicenseUpdated;

    /// <summary>
    /// Checks the current license status.
    /// </summary>
    void CheckLicense();

    /// <summary>
    /// Shows the license management dialog.
    /// </summary>
    void ShowDialog();
}

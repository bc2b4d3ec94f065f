namespace AlraNex.Connect.Common.Addin.GUI.ViewModels;

/// <summary>
/// Indicator on the state of the package setting.
/// </summary>
public enum PackageSettingStatus
{
    /// <summary>
    /// No information.
    /// </summary>
    None,

    /// <summary>
    /// Setting restored from element configuration.
    /// </summary>
    RestoredFromElement,
}

namespace AlraNex.Connect.Common.Addin.Services.Contracts;

/// <summary>
/// Enumerates the scopes used to determine the dialog positioning logic.
/// </summary>
public enum DialogScope
{
    /// <summary>
    /// No scope specified.
    /// </summary>
    None,

    /// <summary>
    /// All Dialog/windows related to the current active scope based on the last registered actions.
    /// </summary>
    UseLastScope,

    /// <summary>
    /// 'What's new' dialog
    /// </summary>
    WhatsNewNotification,

    /// <summary>
    /// Update dialog
    /// </summary>
    UpdateNotification,

    /// <summary>
    /// The server configuration scope.
    /// </summary>
    ServerConfiguration,

    /// <summary>
    /// The configure import/export settings scope.
    /// </summary>
    ConfigureImportExport,

    /// <summary>
    /// The update mapping scope.
    /// </summary>
    UpdateMapping,

    /// <summary>
    /// The show statistics scope.
    /// </summary>
    ShowStatistics,
}

namespace AlraNex.Connect.Common.Addin.Services.Contracts;

/// <summary>
/// Provides property for retrieve the file name of various result or configuration files but file names 
/// are fixed and are not configurable by the user.
/// </summary>
public interface IFileNameProvider
{
    /// <summary>
    /// Gets the export mapping.
    /// </summary>
    string ExportMapping { get; }

    /// <summary>
    /// Gets the import mapping.
    /// </summary>
    string ImportMapping { get; }

    /// <summary>
    /// Gets the name of the rlm diagnostic log.
    /// </summary>
    string RlmDiagnosticLog { get; }

    /// <summary>
    /// Gets the name of the user settings.
    /// </summary>
    string UserSettings { get; }
}

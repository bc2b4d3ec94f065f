using AlraNex.Connect.Common.Addin.Services.Contracts;
using System.Threading.Tasks;

namespace AlraNex.Connect.Common.Addin;

/// <summary>
/// Defines the contract for exporting application log files to a user-selected location.
/// </summary>
/// <remarks>Implementations of this interface are responsible for locating the current log files (including
/// RLM, EA, and other relevant logs) and prompting the user with a save dialog. The export process is typically
/// initiated by the user from the UI.</remarks>
public interface ILogFileExporter
{
    /// <summary>
    /// Exports the current log files to a location selected by the user.
    /// </summary>
    /// <remarks>
    /// This method presents a save file dialog to the user for choosing the export location. 
    /// The log files (RLM, EA, and other relevant logs) are copied to the selected location.
    /// If no files are found, the user is informed with appropriate message.
    /// </remarks>
    /// <param name="messageBoxService">The message box service used to display confirmation and error messages.</param>
    /// <returns>A task that represents the asynchronous export operation.</returns>
    Task ExportLogFilesAsync(IMessageBoxService messageBoxService);
}

using AlraNex.Connect.Common.Connector.Contract;

namespace AlraNex.Connect.Common.Addin.Services.Contracts;

/// <summary>
/// Specifies a contract for outputting EA messages to a output windows.
/// </summary>
/// <seealso cref="AlraNex.Connect.Common.Connector.Contract.IMessageWriter" />
public interface IEaOutputService : IMessageWriter
{
    /// <summary>
    /// Addins the initialized.
    /// </summary>
    void AddinInitialized();

    /// <summary>
    /// Called when [ea file opened].
    /// </summary>
    void OnEAFileOpened();

    /// <summary>
    /// Normalize the window name to not contain invalid character.
    /// </summary>
    /// <param name="windowName">Name of the window.</param>
    /// <returns>the name</returns>
    string CleanupName(string windowName);

    /// <summary>
    /// Clears this instance.
    /// </summary>
    void Clear();

    /// <summary>
    /// Shows this instance.
    /// </summary>
    void Show();

    /// <summary>
    /// Writes the output with the specified element identifier.
    /// Similar issues when @FormullaFormat is used and '%' characters are in the output string: TFS#111865 (EA-Output 'format specifier' was missing).
    /// </summary>
    /// <param name="elementId">The element identifier. Use -1 to sent the normal EA output.</param>
    /// <param name="output">The output message that might contain placeholders when args is provided.</param>
    /// <param name="args">The arguments to resolve place holders in the output message.</param>
    void WriteOutput(int elementId, string output, params object[] args);
}

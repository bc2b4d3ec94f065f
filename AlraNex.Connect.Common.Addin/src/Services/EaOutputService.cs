/*
 * Sends add-in messages to a repository output tab named from the AddinName resource filled with
 * the product display name. Messages written before AddinInitialized succeeds are held in a buffer
 * guarded by _lockObj. Once a repository is set, AddinInitialized creates, clears and shows the
 * tab, then replays the buffer in order. OnEAFileOpened shows the tab and clears it only when the
 * repository connection string differs from the last one seen. Show and Clear catch and discard
 * any exception from the repository.
 */
using AlraNex.Connect.Common.Addin.Properties;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.Connector.Contract;
using AlraNex.Connect.Common.Mapping;
using MelteBex.Components.EAAddinFramework.Contracts;
using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;

namespace AlraNex.Connect.Common.Addin.Services;

public class EaOutputService : IEaOutputService, IMessageWriter
{
    private readonly IAppHelperService _appHelperService;
    private readonly string _addinSectionName;

    /// <summary>
    /// Starts empty, so the first open of a repository with a non-empty connection string counts as
    /// a change and clears the tab.
    /// </summary>
    private string _currentEapxFileName = string.Empty;

    private bool _isInitialized;

    /// <summary>
    /// Holds already formatted messages with their element id until the tab exists; only touched
    /// under _lockObj.
    /// </summary>
    private List<BufferedMessage> _messageBuffer;

    private readonly record struct BufferedMessage(int ElementId, string Message);

    private readonly object _lockObj = new();

    public EaOutputService(INameAndLinkService nameAndLinkService, IAppHelperService appHelperService)
    {
        _addinSectionName = string.Format(Resources.AddinName, nameAndLinkService.ProductDisplayName);
        this._appHelperService = appHelperService;
        _messageBuffer = new List<BufferedMessage>();
    }

    public void AddinInitialized()
    {
        // Without a repository nothing happens, _isInitialized stays false and later writes keep
        // buffering.
        if (this._appHelperService.IsEaRepositorySet())
        {
            this._appHelperService.EaRepository.CreateOutputTab(_addinSectionName);
            this._appHelperService.EaRepository.ClearOutput(_addinSectionName);
            this._appHelperService.EaRepository.EnsureOutputVisible(_addinSectionName);
            // Set before the replay so the WriteOutput calls below go straight to the tab instead
            // of being buffered again.
            _isInitialized = true;

            lock (_lockObj)
            {
                foreach (var message in _messageBuffer)
                {
                    // No args are passed, so string.Format is skipped and braces in an already
                    // formatted message are not parsed a second time.
                    WriteOutput(message.ElementId, message.Message);
                }

                _messageBuffer.Clear();
            }
        }
    }

    public void Show()
    {
        try
        {
            this._appHelperService.EaRepository?.EnsureOutputVisible(_addinSectionName);
        }
        catch (Exception e)
        {
            e.ToString();
        }
    }

    public void Clear()
    {
        try
        {
            this._appHelperService.EaRepository?.ClearOutput(_addinSectionName);
        }
        catch (Exception e)
        {
            e.ToString();
        }
    }

    public string CleanupName(string windowName)
    {
        // Removes every "-&" pair, e.g. "Sync-&Now" becomes "SyncNow".
        return windowName.Replace("-&", "");
    }

    private void ShowOutput(bool clearOutputWindow)
    {
        Show();
        if (clearOutputWindow)
        {
            Clear();
        }
    }

    public void WriteOutput(string output, params object[] args)
    {
        // Formatting only when args are given lets a plain message containing literal braces pass
        // without a FormatException.
        if (args.Length > 0)
        {
            output = string.Format(output, args);
        }

        if (_isInitialized)
        {
            this._appHelperService.EaRepository?.WriteOutput(_addinSectionName, output, 0);
        }
        else
        {
            lock (_lockObj)
            {
                // Buffered with element id 0, the same id a direct write would use.
                _messageBuffer.Add(new BufferedMessage(0, output));
            }
        }
    }

    public void WriteOutput(int elementId, string output, params object[] args)
    {
        if (args.Length > 0)
        {
            output = string.Format(output, args);
        }

        if (_isInitialized)
        {
            this._appHelperService.EaRepository?.WriteOutput(_addinSectionName, output, elementId);
        }
        else
        {
            lock (_lockObj)
            {
                _messageBuffer.Add(new BufferedMessage(elementId, output));
            }
        }
    }

    public void OnEAFileOpened()
    {
        // Compared before the stored value is overwritten: reopening the same connection string
        // keeps the output, a different one clears it, and a null repository gives null, which
        // differs from any stored string.
        var clearOutputWindow = this._currentEapxFileName != this._appHelperService.EaRepository?.GetConnectionString();
        this._currentEapxFileName = this._appHelperService.EaRepository?.GetConnectionString() ?? string.Empty;
        ShowOutput(clearOutputWindow);
    }
}

/*
 * Wraps a license controller and its license dialog for an add-in. CheckLicense builds a new
 * LicenseController from the stored settings, keeps its response, and raises LicenseUpdated when
 * that response is valid. ShowDialog runs a check first if none has stored a response, then opens
 * a topmost modal dialog and subscribes handlers for the demo, key, file, floating,
 * connection-test and roaming actions. The handlers call the controller, show errors through the
 * message box service with the dialog as owner, re-check on success, and refresh the dialog
 * through SetProductInformation. Subclasses supply only the product logo.
 */
using System;
using System.Threading.Tasks;
using AlraNex.Connect.Common.Addin.Properties;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.Controls;
using AlraNex.Connect.Common.Controls.Extensions;
using MelteBex.Components.Licensing.RLM;
using MelteBex.Components.Licensing.RLM.UI;
using Microsoft.Extensions.Logging;
using NLog;
using Sharpnado.Tasks;

namespace AlraNex.Connect.Common.Addin.Licensing;

/// <summary>Wrapper for LLCC licensing and licensing dialog</summary>
public abstract class AddinLicensing : IAddinLicensing
{
    /// <summary>Event that is triggered each time the license was updated</summary>
    public event Action LicenseUpdated;
    
    /// <summary>
    /// This class-wide logger records check results and the faults of handler tasks; the injected
    /// ILoggerFactory is separate and goes only to the controller.
    /// </summary>
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    private const string MyMessageConnectionSuccessful = "Connection successful.";
    private const string MyMessageTitleApplyingNewLicense = "Applying New License";
    private const string MyMessageErrorOccurred = "An error occurred. Please consult the log file for details.";

    /// <summary>
    /// This is a readonly field rather than a const because it uses Environment.NewLine; both the
    /// connection test and the floating apply path show it.
    /// </summary>
    private readonly string _connectionFailedMessage =
        $"Failed to connect to the license server.{Environment.NewLine}" +
        $"Please check your network connection and try again.";

    private readonly ILoggerFactory _llccLoggerFactory;
    private readonly LicenseControllerSettings _llccSettings;
    private readonly IMessageBoxService _messageBoxService;
    /// <summary>
    /// This holds the dialog opened last, which owns every message box a handler raises.
    /// </summary>
    private LicenseDialog _dialog;
    /// <summary>
    /// Only CheckLicense assigns this field, and each call replaces it; every dialog handler calls
    /// through it.
    /// </summary>
    private LicenseController _llccLicenseController;
    /// <summary>
    /// This stays null until a check stores a response; a successful roaming toggle also replaces
    /// it.
    /// </summary>
    private LicenseResponse _llccResponse;

    /// <summary>Constructor</summary>
    /// <param name="licenseSettings"></param>
    /// <param name="messageBoxService"></param>
    /// <param name="loggerFactory"></param>
    public AddinLicensing(LicenseControllerSettings licenseSettings,
        IMessageBoxService messageBoxService,
        ILoggerFactory loggerFactory)
    {
        _llccLoggerFactory = loggerFactory;
        _llccSettings      = licenseSettings;
        _messageBoxService = messageBoxService;
    }

    /// <summary>Determines if license is properly applied</summary>
    public bool IsLicenseValid => _llccResponse is { IsLicenseValid: true };

    /// <summary>Shows the license dialog</summary>
    public void ShowDialog()
    {
        // Checking here gives the dialog a response to display and a controller for its handlers;
        // later calls reuse the stored response without checking again.
        if (_llccResponse == null)
        {
            CheckLicense();
        }

        // A new dialog is built on each call, and the handlers below are attached only to this
        // instance.
        _dialog = new LicenseDialog
                  {
                      Topmost        = true,
                      ShowInTaskbar  = true,
                      Icon           = Resources.AlraNex_Connect.ToImageSource(),
                  };

        SetProductInformation(_dialog, _llccResponse);

        _dialog.DemoLicenseApplied     += DialogDemoLicenseApplied;
        _dialog.PlainTextLicenseApplied += DialogPlainTextLicenseApplied;
        _dialog.FileLicenseApplied     += DialogFileLicenseApplied;
        _dialog.FloatingLicenseApplied += DialogFloatingLicenseApplied;

        _dialog.TestFloatingConnection += DialogTestFloatingConnection;
        _dialog.ToggleRoaming += DialogOnToggleRoaming;
        // The call blocks until the dialog closes, and the handlers run while it is open.
        _dialog.ShowDialog();
    }

    private void DialogOnToggleRoaming(object sender, EventArgs e)
    {
        // The task is started without being awaited, so the event returns at once; a fault is only
        // logged.
        TaskMonitor.Create(ToggleRoamingAsync(sender, e),
                           whenFaulted: t => { _logger.Error(t.Exception, "DialogOnToggleRoaming() - error happened"); });
    }

    private async Task ToggleRoamingAsync(object sender, EventArgs e)
    {
        // The sender must be the dialog, because its IsRoaming flag decides which way to toggle.
        if (sender is not LicenseDialog dialog)
        {
            return;
        }

        // When IsRoaming is true, the offline floating license is returned; otherwise one is
        // requested.
        var response = dialog.LicenseInfo.IsRoaming ? _llccLicenseController.ReturnOfflineFloating() : _llccLicenseController.RequestOfflineFloating();
        if (response.IsLicenseValid)
        {
            // Only a valid result is stored, and LicenseUpdated is not raised on this path.
            _llccResponse = response;
        }
        else
        {
            // The generic text is used when the controller's message is null, empty or whitespace.
            var errorMessage = string.IsNullOrWhiteSpace(response.LastErrorMessage) ? MyMessageErrorOccurred : response.LastErrorMessage;
            await _messageBoxService.ShowErrorAsync(errorMessage, MyMessageTitleApplyingNewLicense, owner: _dialog);
        }

        // The dialog is refreshed with this response even when it failed.
        SetProductInformation(dialog, response);
    }

    private void DialogTestFloatingConnection(object sender, LicenseAppliedEventArgs licenseAppliedEventArgs)
    {
        TaskMonitor.Create(TestFloatingConnectionAsync(sender, licenseAppliedEventArgs),
                           whenFaulted: t =>
                                        {
                                            _logger.Error(t.Exception, "DialogTestFloatingConnection() - error happened");
                                        });
    }

    private async Task TestFloatingConnectionAsync(object sender, LicenseAppliedEventArgs licenseAppliedEventArgs)
    {
        // The test uses the license data from the dialog, and its result is only reported, with no
        // state changed.
        if (!_llccLicenseController.TestConnection(licenseAppliedEventArgs.LicenseData))
        {
            await _messageBoxService.ShowMessageBoxAsync(_connectionFailedMessage, MessageIcon.Error, owner: _dialog);
        }
        else
        {
            await _messageBoxService.ShowMessageBoxAsync(MyMessageConnectionSuccessful, MessageIcon.Information, owner: _dialog);
        }
    }

    private void DialogFileLicenseApplied(object sender, LicenseAppliedEventArgs licenseAppliedEventArgs)
    {
        // The file is applied synchronously inside the event handler; only the message and the
        // refresh run in the task.
        var status = _llccLicenseController.ApplyLicenseFile(licenseAppliedEventArgs.LicenseData);
        TaskMonitor.Create(HandleLicenseStatusAsync(sender, status),
                           whenFaulted: t =>
                                        {
                                            _logger.Error(t.Exception, "DialogFileLicenseApplied() - error happened");
                                        });
    }

    private void DialogFloatingLicenseApplied(object sender, LicenseAppliedEventArgs licenseAppliedEventArgs)
    {
        TaskMonitor.Create(ApplyFloatingLicenseAsync(sender, licenseAppliedEventArgs),
                           whenFaulted: t =>
                                        {
                                            _logger.Error(t.Exception, "DialogFloatingLicenseApplied() - error happened");
                                        });
    }

    private async Task ApplyFloatingLicenseAsync(object sender, LicenseAppliedEventArgs licenseAppliedEventArgs)
    {
        // A failed connection test stops the method before ApplyFloatingLicense is called.
        if (!_llccLicenseController.TestConnection(licenseAppliedEventArgs.LicenseData))
        {
            await _messageBoxService.ShowErrorAsync(_connectionFailedMessage, MyMessageTitleApplyingNewLicense, owner: _dialog);
            return;
        }

        var response = _llccLicenseController.ApplyFloatingLicense(licenseAppliedEventArgs.LicenseData);
        if (response.IsValid)
        {
            CheckLicense();
            if (sender is LicenseDialog dialog)
            {
                SetProductInformation(dialog, _llccLicenseController.LicenseResponse);
            }
        }
        else
        {
            await _messageBoxService.ShowErrorAsync(string.IsNullOrWhiteSpace(response.InternalStatus.Message) ? MyMessageErrorOccurred : response.InternalStatus.Message,
                                                    MyMessageTitleApplyingNewLicense, owner: _dialog);
        }
    }

    private void DialogPlainTextLicenseApplied(object sender, LicenseAppliedEventArgs licenseAppliedEventArgs)
    {
        // The key is applied synchronously, like the file path, before the task starts.
        var response = _llccLicenseController.ApplyLicenseKey(licenseAppliedEventArgs.LicenseData);

        TaskMonitor.Create(HandleLicenseStatusAsync(sender, response),
                           whenFaulted: t =>
                                        {
                                            _logger.Error(t.Exception, "DialogPlainTextLicenseApplied() - error happened");
                                        });
    }

    private async Task HandleLicenseStatusAsync(object sender, StatusMessage status)
    {
        if (!status.Success)
        {
            // A failure is shown with the information icon and the controller's message as given,
            // with no fallback text.
            await _messageBoxService.ShowMessageBoxAsync(status.Message, MessageIcon.Information, owner: _dialog);
        }
        else
        {
            // On success the license is re-checked, which raises LicenseUpdated if the new
            // response is valid.
            CheckLicense();
        }

        if (sender is LicenseDialog dialog)
        {
            SetProductInformation(dialog, _llccLicenseController.CheckLicense());
        }
    }

    private void DialogDemoLicenseApplied(object sender, EventArgs e)
    {
        TaskMonitor.Create(StartDemoAsync(sender, e),
                           whenFaulted: t =>
                                        {
                                            _logger.Error(t.Exception, "DialogDemoLicenseApplied() - error happened");
                                        });
    }

    private async Task StartDemoAsync(object sender, EventArgs e)
    {
        var response = _llccLicenseController.StartDemo();
        if (!response.IsLicenseValid)
        {
            var errorMessage = string.IsNullOrWhiteSpace(response.LastErrorMessage) ? MyMessageErrorOccurred : response.LastErrorMessage;
            await _messageBoxService.ShowErrorAsync(errorMessage, MyMessageTitleApplyingNewLicense, owner: _dialog);
        }
        else
        {
            CheckLicense();
        }

        if (sender is LicenseDialog dialog)
        {
            SetProductInformation(dialog, response);
        }
    }

    private void SetProductInformation(LicenseDialog dialog, LicenseResponse a)
    {
        // Both offline flags are cleared before UpdateLicenseInfo sees the response, and this
        // changes the passed object, which may be the stored response.
        a.IsRequestOfflineAvailable = false;
        a.IsReturnOfflineAvailable = false;
        dialog.LicenseInfo.UpdateLicenseInfo(a);
        // These assignments come after UpdateLicenseInfo, so they overwrite what it set: the name
        // and expiry are blank, and the type appears only for a valid license.
        dialog.LicenseInfo.ProductName     = "";
        SetProductLogo(dialog);
        dialog.LicenseInfo.Type            = a.IsLicenseValid ? a.LicenseType : "";
        dialog.LicenseInfo.ValidUntil      = "";
        // Each refresh switches the dialog back to the license info tab.
        dialog.LicenseInfo.SelectedMainTab = LicenseViewInfo.MainTab.LicenseInfo;
        dialog.LicenseInfo.SelectedLicenseTab = 2;

    }

    /// <summary>Method to set product information based on product</summary>
    /// <param name="dialog">Property to set</param>
    protected abstract void SetProductLogo(LicenseDialog dialog);

    /// <summary>Method to check license status</summary>
    public void CheckLicense()
    {
        try
        {
            var settings = _llccSettings;
            // A new controller is built on every call, and the previous one is dropped.
            _llccLicenseController = new LicenseController(settings, _llccLoggerFactory);
            _llccResponse          = _llccLicenseController.CheckLicense();

            // An invalid response is stored without raising LicenseUpdated.
            if (_llccResponse.IsLicenseValid)
            {
                _logger.Info("Valid license found.");
                OnLicenseUpdated();
            }
        }
        catch (Exception e)
        {
            // Exceptions from creating the controller or checking are logged and swallowed, and
            // fields not yet assigned keep their earlier values.
            _logger.Error(e, "Licensing");
        }
    }

    /// <summary>
    /// The null-conditional call means raising the event does nothing when there are no
    /// subscribers.
    /// </summary>
    private void OnLicenseUpdated() => LicenseUpdated?.Invoke();
}

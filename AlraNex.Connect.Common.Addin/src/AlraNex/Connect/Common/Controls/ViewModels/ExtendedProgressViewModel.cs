/*
 * Backs a progress window for a long-running operation driven through an
 * IExtendedProgressBarScope, which supplies the step list, cancellation token, pause wait event
 * and the pause and cancel permissions. Callers push text and a 0 to 1 progress fraction through
 * SetMainText and SetMainProgress. ShowProgressWindow creates the window lazily and
 * CloseProgressWindow releases it. The cancel and pause/continue commands forward to the scope,
 * while UpdateCommandState and RefreshViews marshal command and list updates onto the UI thread.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using AlraNex.Connect.Common.Addin.GUI.Contracts;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.Connector.Contract;
using Nito.AsyncEx;

namespace AlraNex.Connect.Common.Controls.ViewModels;

public class ExtendedProgressViewModel : ViewModelBase, IExtendedProgressViewModel
{
    public const double ZERO_PERCENT = 0;
    /// <summary>
    /// Progress is a fraction, not a percent: 1 means complete, so 0.25 shows a quarter-filled bar.
    /// </summary>
    public const double HUNDRED_PERCENT = 1;
    private readonly IAppHelperService _appHelperService;
    private readonly AsyncManualResetEvent _waitEvent;
    private readonly IDialogService _dialogService;
    private readonly IExtendedProgressBarScope _progressBarScope;
    private Views.ExtendedProgressBarWindow _extendedProgressBarWindow;
    /// <summary>
    /// Set when the app helper service returned a window; cleared together with the window
    /// reference by CloseProgressWindow.
    /// </summary>
    private bool _isProgressWindowAlreadyDisplayed;
    /// <summary>
    /// Latched by a confirmed cancel so that both commands disable; nothing here resets it.
    /// </summary>
    private bool _isCanceled;

    public ExtendedProgressViewModel(IExtendedProgressBarScope scope, IDialogService dialogService, IAppHelperService appHelperService, string statusText)
    {
        _dialogService = dialogService;
        _progressBarScope = scope;
        _appHelperService = appHelperService;
        // The scope's step collection must implement the non-generic IList or this cast throws;
        // the view sorts by step Text and hides steps via FilterDone.
        DetailStepsView = new ListCollectionView((System.Collections.IList)_progressBarScope.ProgressSteps);
        DetailStepsView.SortDescriptions.Add(new SortDescription("Text", ListSortDirection.Ascending));
        DetailStepsView.Filter = FilterDone;
        _isCanceled = false;
        _cancelCommand = new DelegateCommand(CancelClicked, CanCancel);
        _pauseContinueCommand = new DelegateCommand(PauseContinueClicked, CanPauseContinue);
        _closeCommand = new DelegateCommand(CloseWindow);
        _waitEvent = new AsyncManualResetEvent();
        // A null or empty status text becomes an empty string, so bindings never see null.
        if (!string.IsNullOrEmpty(statusText))
        {
            MainProgressText = statusText;
        }
        else
        {
            MainProgressText = string.Empty;
        }
        ShowDetailProgressBar = true;
    }

    /// <summary>
    /// Keeps a step when it is done or currently active, which amounts to IsDone || IsActive;
    /// pending steps and items that are not steps are hidden.
    /// </summary>
    private bool FilterDone(object o)
    {
        if (o is IProgressDetailStep step)
        {
            if (!step.IsDone && step.IsActive)
            {
                return true;
            }

            if (step.IsDone)
            {
                return true;
            }

            return false;
        }

        return false;
    }

    private string _mainProgressText = string.Empty;

    public string MainProgressText
    {
        get
        {
            // Once the scope's token is cancelled, this fixed text is returned instead of any
            // stored text.
            if (_progressBarScope.CancellationToken.IsCancellationRequested)
            {
                return "Cancellation requested...";
            }
            else
            {
                return _mainProgressText;
            }
        }

        set => SetProperty(ref _mainProgressText, value);
    }

    private string _title = "Progress";

    public string Title
    {
        get => _title;
        set => SetProperty(ref _title, value);
    }

    public double Min => ZERO_PERCENT;

    public double Max => HUNDRED_PERCENT;

    private double _progress;

    public double Progress
    {
        get => _progress;
        private set
        {
            if (SetProperty(ref _progress, value))
            {
                // A value of exactly 0 switches the bar to indeterminate; for example
                // SetMainProgress(0.4) makes it determinate and ResetMainProgress returns it to
                // indeterminate. Setting the same value again changes nothing.
                IsIndeterminate = _progress == ZERO_PERCENT;
            }
        }
    }

    private bool _isIndeterminate = true;

    public bool IsIndeterminate
    {
        get => _isIndeterminate;
        set => SetProperty(ref _isIndeterminate, value);
    }

    private bool _detailEntriesExist = true;

    public bool ShowDetailProgressBar
    {
        get => _detailEntriesExist;
        set => SetProperty(ref _detailEntriesExist, value);
    }

    private ICollectionView _detailSteps;

    public ICollectionView DetailStepsView
    {
        get => _detailSteps;
        // The setter raises no change notification, so a view assigned after binding is not picked
        // up by the UI.
        set => _detailSteps = value;
    }

    private readonly DelegateCommand _cancelCommand;
    public DelegateCommand CancelCommand => _cancelCommand;

    private readonly DelegateCommand _pauseContinueCommand;
    public DelegateCommand PauseContinueCommand => _pauseContinueCommand;

    private readonly DelegateCommand _closeCommand;
    private DelegateCommand CloseCommand => _closeCommand;

    private IProgressDetailStep _selectedStep;

    public IProgressDetailStep SelectedStep
    {
        get => _selectedStep;
        set
        {
            // Moves the IsSelected flag from the previous step to the new one, and only when the
            // selection actually changes.
            IProgressDetailStep oldStep = _selectedStep;
            if (SetProperty(ref _selectedStep, value))
            {
                if (oldStep != null)
                {
                    oldStep.IsSelected = false;
                }

                if (_selectedStep != null)
                {
                    _selectedStep.IsSelected = true;
                }
            }
        }
    }

    private string _pauseContinueButtonText = "Pause";

    public string PauseContinueButtonText
    {
        get => _pauseContinueButtonText;
        set => SetProperty(ref _pauseContinueButtonText, value);
    }

    public void SetMainText(string text)
    {
        MainProgressText = text;

    }

    public void SetMainProgress(double percentProgress)
    {
        Progress = percentProgress;
    }

    public void ResetMainProgress()
    {
        Progress = ZERO_PERCENT;
    }

    private void CancelClicked(object parameter)
    {
        // Any answer other than Yes leaves the operation running and the commands untouched.
        var answer = _dialogService.MessageBox.ShowQuestion("Do you really want to abort?", "EaAddin Question");
        if (answer != Controls.CustomMessageWindowResult.Yes)
        {
            return;
        }

        _isCanceled = true;
        // Marking the view model canceled before triggering cancellation lets UpdateCommandState
        // disable both buttons immediately.
        UpdateCommandState();
        _progressBarScope?.TriggerCancellation();
    }

    private void PauseContinueClicked(object parameter)
    {
        // An unset wait event means execution is paused, so this click resumes; the button text
        // always names what the next click will do.
        if (!_progressBarScope.WaitEvent.IsSet)
        {
            _progressBarScope?.ContinueExecution();
            PauseContinueButtonText = "Pause";
        }
        else
        {
            _progressBarScope?.PauseExecution();
            PauseContinueButtonText = "Continue";
        }

        UpdateCommandState();
    }

    private bool CanPauseContinue(object parameter)
    {
        // Enabled only while not canceled and while the scope permits pausing.
        return !_isCanceled && _progressBarScope.AllowPause;
    }

    private bool CanCancel(object parameter)
    {
        // Enabled only while not canceled and while the scope permits cancellation.
        return !_isCanceled && _progressBarScope.AllowCancellation;
    }

    public void ShowProgressWindow()
    {
        // Any exception while creating or showing the window is swallowed, so progress reporting
        // continues without a window.
        try
        {
            Close = false;
            if (_extendedProgressBarWindow == null)
            {
                // A result that is not an ExtendedProgressBarWindow leaves the field null, so the
                // next call asks the service again.
                _extendedProgressBarWindow = _appHelperService.ShowExtendedProgressWindow(this) as Views.ExtendedProgressBarWindow;
                _isProgressWindowAlreadyDisplayed = _extendedProgressBarWindow != null;
            }
            else if (!_isProgressWindowAlreadyDisplayed)
            {
                _appHelperService.InvokeOnUIThread(() => _extendedProgressBarWindow?.Show(), false);
            }
        }
        catch
        {
            // ignored
        }

    }

    public void CloseProgressWindow()
    {
        // Dropping the reference means a later ShowProgressWindow creates a fresh window instead
        // of reusing this one.
        Close = true;
        _isProgressWindowAlreadyDisplayed = false;
        _extendedProgressBarWindow = null;
    }

    public void UpdateCommandState()
    {
        // Re-evaluates CanCancel and CanPauseContinue on the UI thread, so this may be called from
        // a worker thread.
        _appHelperService.InvokeOnUIThread(() =>
                                               {
                                                   CancelCommand.RaiseCanExecuteChanged();
                                                   PauseContinueCommand.RaiseCanExecuteChanged();
                                               }, false);
    }

    public void RefreshViews()
    {
        // A ListCollectionView does not re-filter or re-sort when a step's IsDone or IsActive
        // changes, so this must be called after step state changes for newly active or finished
        // steps to appear.
        _appHelperService.InvokeOnUIThread(() => { DetailStepsView.Refresh(); }, false);
    }
}

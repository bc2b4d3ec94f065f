/*
 * Implements a progress scope that drives an extended progress view model created in the
 * constructor with a reference to this scope. It keeps a base status text, a main percentage and a
 * list of detail steps, and forwards each change to the view model through SetMainText,
 * SetMainProgress, RefreshViews or UpdateCommandState. Pausing works through a manual reset event
 * that starts set, and cancellation through a token source whose token is also placed in
 * ParallelOptions. Step list changes are serialized by an async lock. Dispose closes the progress
 * window and disposes the token source once.
 */
using AlraNex.Connect.Common.Addin.GUI.Contracts;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using AlraNex.Connect.Common.Connector.Contract;
using AlraNex.Connect.Common.Controls.ViewModels;
using ViewModelBase = AlraNex.Connect.Common.Controls.ViewModels.ViewModelBase;
using Nito.AsyncEx;

namespace AlraNex.Connect.Common.Addin.Services;

public class ExtendedProgressBarScope : ViewModelBase, IDisposable, IExtendedProgressBarScope
{
    /// <summary>
    /// Number of seconds a finished step stays listed before RemoveDoneSteps drops it.
    /// </summary>
    private const int FINISHED_STEPS_KEEP_IN_SECS = 2;
    /// <summary>
    /// Serializes access to _progressList for both the synchronous Lock and the asynchronous
    /// LockAsync paths.
    /// </summary>
    private readonly AsyncLock _mutex = new AsyncLock();
    private readonly AsyncManualResetEvent _waitEvent;
    private readonly List<IProgressDetailStep> _progressList;
    private readonly CancellationTokenSource _cancellationTokenSource;
    private string _currentStatusText = string.Empty;
    private IExtendedProgressViewModel? _progressViewModel;
    private bool _isDisposed;
    private bool _allowPause;
    private bool _allowCancellation;

    public ExtendedProgressBarScope(string initialStatusText, IAppHelperService appHelperService, IDialogService dialogService)
    {
        _progressList = new List<IProgressDetailStep>();
        _cancellationTokenSource = new CancellationTokenSource();
        // Created signaled, so code awaiting WaitEvent proceeds until PauseExecution resets it.
        _waitEvent = new AsyncManualResetEvent(true);
        _progressViewModel = new ExtendedProgressViewModel(this, dialogService, appHelperService, initialStatusText);
    }

    /// <summary>
    /// Awaiting this blocks after PauseExecution and resumes after ContinueExecution.
    /// </summary>
    public AsyncManualResetEvent WaitEvent => _waitEvent;
    public CancellationToken CancellationToken => _cancellationTokenSource.Token;

    public void TriggerCancellation()
    {
        _cancellationTokenSource.Cancel();
    }

    public bool AllowPause
    {
        get => _allowPause;
        set
        {
            _allowPause = value;
            // Lets the view model re-evaluate its commands after the flag changes; the same holds
            // for AllowCancellation.
            _progressViewModel?.UpdateCommandState();
        }
    }
    public bool AllowCancellation
    {
        get => _allowCancellation;
        set
        {
            _allowCancellation = value;
            _progressViewModel?.UpdateCommandState();
        }
    }

    public void ShowProgressBar()
    {
        this._progressViewModel?.ShowProgressWindow();
    }

    public void Hide()
    {
        this._progressViewModel?.CloseProgressWindow();
    }

    public void Show()
    {
        // Reopens the window with the last stored status text.
        Show(_currentStatusText);
    }

    public void Show(string text)
    {
        this.ShowProgressBar();
        this.Update(text);
    }

    public void Update(string text)
    {
        UpdateCurrentStatusTextInternal(text);
    }

    private void UpdateCurrentStatusTextInternal(string newText)
    {
        // Stored as the base text that UpdateProgressBar appends detail and percentage to.
        _currentStatusText = newText;
        this._progressViewModel?.SetMainText(_currentStatusText);
    }

    public void UpdateProgressBar(double percentProgress)
    {
        UpdateProgressBar(string.Empty, percentProgress);
    }

    public void UpdateProgressBar(string stepDetailText, double percentProgress)
    {
        if (string.IsNullOrEmpty(stepDetailText))
        {
            // The percentage is a fraction: with base "Loading" and 0.42 the text becomes "Loading
            // (42%)", or "Loading - Parse (42%)" with detail "Parse". The base text itself is not
            // changed, so each call rebuilds from it.
            this._progressViewModel?.SetMainText($"{_currentStatusText} ({percentProgress * 100:0}%)");
        }
        else
        {
            this._progressViewModel?.SetMainText($"{_currentStatusText} - {stepDetailText} ({percentProgress * 100:0}%)");
        }

        this._progressViewModel?.SetMainProgress(percentProgress);
    }

    public void HideProgressBar()
    {
        // Only sets the bar value to zero; the window and its text remain.
        this._progressViewModel?.SetMainProgress(0);
    }

    public void ProgressChanged(object sender, IConnectorProgress e)
    {
        UpdateProgressBar(e.PercentProgress);
    }

    public IReadOnlyList<IProgressDetailStep> ProgressSteps => _progressList;

    public IProgressDetailStep AddProgressStep(string text, bool isIndeterminate = false, IProgressDetailStep? parentStep = null)
    {
        // The step is built outside the lock; only the list change and view refresh are
        // serialized.
        var newStep = new ProgressDetailStep(text, this, isIndeterminate, parentStep);

        using (_mutex.Lock())
        {
            this._progressList.Add(newStep);
            this._progressViewModel?.RefreshViews();
        }

        return newStep;
    }

    public void RemoveDoneSteps()
    {
        using (_mutex.Lock())
        {
            // A step finished at 10:00:00 is removed by calls from 10:00:02 onward; steps with no
            // FinishedAt are always kept.
            _progressList.RemoveAll(p => p.FinishedAt.HasValue && p.FinishedAt.Value.AddSeconds(FINISHED_STEPS_KEEP_IN_SECS) <= DateTime.Now);
            this._progressViewModel?.RefreshViews();
        }
    }

    public async Task ResetAllAsync()
    {
        using (await _mutex.LockAsync().ConfigureAwait(false))
        {
            this._progressList.Clear();
            this._progressViewModel?.ResetMainProgress();
            this._progressViewModel?.RefreshViews();
        }
    }

    public void PauseExecution()
    {
        // Only unsignals WaitEvent; nothing stops unless it awaits that event.
        _waitEvent.Reset();
    }

    public void ContinueExecution()
    {
        _waitEvent.Set();
    }

    /// <summary>
    /// With the default 0 the options are built with no limit (MaxDegreeOfParallelism -1); pass -1 for no limit
    /// or a positive cap. The scope's cancellation token is attached.
    /// </summary>
    public ParallelOptions GetParallelOptions(int maxDegreeOfParallelism = 0)
    {
        return new ParallelOptions
        {
            CancellationToken = _cancellationTokenSource.Token,
            MaxDegreeOfParallelism = maxDegreeOfParallelism == 0 ? -1 : maxDegreeOfParallelism
        };
    }

    public bool IsDisposed => _isDisposed;

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        // A repeated Dispose returns here, so the window close and token source disposal run at
        // most once.
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            this._progressViewModel?.CloseProgressWindow();
            _cancellationTokenSource.Dispose();
        }

        _isDisposed = true;
    }
}

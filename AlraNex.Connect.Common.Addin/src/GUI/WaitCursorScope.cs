/*
 * Shows the wait cursor and, when a busy view model is given, marks it busy for as long as a scope
 * object lives. The constructor applies this state and Dispose clears it, both through the app
 * helper's UI-thread invoke, so callers wrap the busy work in a using block.
 */
using System;
using System.Windows.Input;
using AlraNex.Connect.Common.Addin.GUI.Contracts;
using AlraNex.Connect.Common.Addin.Services;

namespace AlraNex.Connect.Common.Addin.GUI;

public class WaitCursorScope : IWaitCursorScope
{
    private bool _isDisposed;
    private readonly IBusyViewModel _busyViewModel;
    private readonly AppHelperService _appHelperService;

    public WaitCursorScope(IBusyViewModel busyViewModel, AppHelperService appHelperService)
    {
        _appHelperService = appHelperService;
        _busyViewModel = busyViewModel;

        SetCursor();
    }

    private void SetCursor()
    {
        _appHelperService.InvokeOnUIThread(SetBusyState, false);
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only the first Dispose clears the state; later calls find _isDisposed set and do nothing.
    /// Clearing sets the override cursor to null rather than restoring an earlier value, so
    /// disposing any scope ends the wait cursor even if another scope is still open.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!_isDisposed)
        {
            if (disposing)
            {
                _appHelperService.InvokeOnUIThread(ResetBusyState, false);
            }
        }

        _isDisposed = true;
    }

    private void SetBusyState()
    {
        Mouse.OverrideCursor = Cursors.Wait;
        if (_busyViewModel != null)
        {
            _busyViewModel.IsBusy = true;
        }
    }

    private void ResetBusyState()
    {
        Mouse.OverrideCursor = null;
        if (_busyViewModel != null)
        {
            _busyViewModel.IsBusy = false;
        }
    }
}

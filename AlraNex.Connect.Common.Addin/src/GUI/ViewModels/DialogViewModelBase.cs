/*
 * Serves as the base for dialog view models that end with a TResult value. OnCloseUi first passes
 * the result to CloseUi handlers and then sets DialogCloseEvent, so code awaiting that async event
 * resumes once the view has been told to close. The class also carries the IsBusy flag and lets
 * callers re-poll command states through InvalidateCommands.
 */
using System;
using AlraNex.Connect.Common.Addin.GUI.Contracts;
using AlraNex.Connect.Common.Controls.ViewModels;
using Nito.AsyncEx;
using NLog;

namespace AlraNex.Connect.Common.Addin.GUI.ViewModels;

/// <summary>
/// for view models use by dialogs representing a result
/// </summary>
public abstract class DialogViewModelBase<TResult> : ViewModelBase, IDialogViewModelBase<TResult>, IBusyViewModel
{
    protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Auto-reset event: each Set releases one waiter, or stays signalled for the next wait if no
    /// one is waiting yet.
    /// </summary>
    private AsyncAutoResetEvent dialogCloseEvent;
    private EventHandler<TResult>? _closeUi = null;
    private bool isBusy;

    public DialogViewModelBase()
    {
        this.dialogCloseEvent = new();
    }

    public event EventHandler<TResult>? CloseUi
    {
        add
        {
            EventHandler<TResult>? temp = _closeUi;
            EventHandler<TResult>? wasValue;

            // Same lock-free compare-and-swap loop as the credential Loaded event: retry until no
            // other thread changed _closeUi in between.
            do
            {
                wasValue = temp;
                temp = System.Threading.Interlocked.CompareExchange(ref _closeUi, (EventHandler<TResult>)Delegate.Combine(wasValue, value), wasValue);
            }
            while (temp != wasValue);
        }
        remove
        {
            EventHandler<TResult>? temp = _closeUi;
            EventHandler<TResult>? wasValue;

            do
            {
                wasValue = temp;
                temp = System.Threading.Interlocked.CompareExchange(ref _closeUi, (EventHandler<TResult>)Delegate.Remove(wasValue, value), wasValue);
            }
            while (temp != wasValue);
        }
    }

    public bool IsBusy
    {
        get => this.isBusy;
        set
        {
            this.SetProperty(ref this.isBusy, value);
        }
    }

    /// <summary>
    /// Only CloseUi handlers receive the result; waiters on DialogCloseEvent get just the signal
    /// and must read any result elsewhere.
    /// </summary>
    protected virtual void OnCloseUi(TResult e)
    {
        this._closeUi?.Invoke(this, e);
        this.dialogCloseEvent?.Set();
    }

    /// <summary>
    /// Lets child view models holding this as IBusyViewModel trigger a CanExecute re-poll here.
    /// </summary>
    public virtual void InvalidateCommands()
    {
        this.InvalidateCanExecuteCommands();
    }

    public AsyncAutoResetEvent DialogCloseEvent => this.dialogCloseEvent;
}

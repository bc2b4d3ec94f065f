using Nito.AsyncEx;
using System;

namespace AlraNex.Connect.Common.Addin.GUI.Contracts;

/// <summary>
/// Base for all ViewModels that are intended for dialogs.
/// </summary>
public interface IDialogViewModelBase<TResult>
{
    /// <summary>
    /// This event is raised by the viewModel if a result is created and the dialog should be closed.
    /// </summary>
    event EventHandler<TResult> CloseUi;

    /// <summary>
    /// Gets the dialog close event.
    /// </summary>
    AsyncAutoResetEvent DialogCloseEvent { get; }
}

using System;
using System.Threading.Tasks;

namespace AlraNex.Connect.Common.Addin.Services.Contracts;

/// <summary>
/// Runs work on the thread that owns the add-in's windows.
/// </summary>
public interface IInvokeUIThreadService
{
    /// <summary>
    /// Runs the action on the UI thread; with runAsync the call returns without waiting for it.
    /// </summary>
    void InvokeOnUIThread(Action action, bool runAsync = false);

    T InvokeOnUIThread<T>(Func<T> func);

    Task<T> InvokeOnUIThreadAsync<T>(Func<T> func);
}

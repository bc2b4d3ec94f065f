using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using AlraNex.Connect.Common.Addin.GUI;
using AlraNex.Connect.Common.Addin.GUI.Contracts;
using AlraNex.Connect.Common.Addin.Services.Contracts;
using AlraNex.Connect.Common.Connector.Contract;
using AlraNex.Connect.Common.Controls.ViewModels;
using AlraNex.Connect.Common.Controls.Views;
using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;

namespace AlraNex.Connect.Common.Addin.Services;

/// <summary>
/// The add-in process's helpers: one UI thread that owns every window of the add-in, the repository of the EA process the
/// add-in belongs to, and the windows shown for progress and dialogs. EA's main window is only reachable on Windows.
/// </summary>
public class AppHelperService : IAppHelperService
{
    private readonly Lazy<Dispatcher> _uiThread = new(StartUiThread);
    // Held as object: a field typed Window keeps the class from loading where WPF is missing (Mono).
    private readonly ConcurrentDictionary<DialogScope, object> _dialogWindows = new();
    private IExtendedRepository _eaRepository;
    private DialogScope _lastScope;
    private IProgressBarScope _progressBar;
    private (string connectorId, string productDisplayName, string applicationFolderId) _connectorNames;

    public AppHelperService(int eaProcessId, bool eaProcessIs32bit, bool extractSingleExeMode)
    {
        EaProcessId = eaProcessId;
        EaProcessIs32bit = eaProcessIs32bit;
        ExtractSingleExeMode = extractSingleExeMode;
    }

    public IExtendedRepository EaRepository => _eaRepository;

    public bool ExtractSingleExeMode { get; }

    public string EaConnectionString => _eaRepository?.GetConnectionString();

    public int EaProcessId { get; }

    public bool EaProcessIs32bit { get; }

    private Dispatcher UiThread => _uiThread.Value;

    private static Dispatcher StartUiThread()
    {
        var started = new TaskCompletionSource<Dispatcher>();
        var thread = new Thread(() =>
        {
            started.SetResult(Dispatcher.CurrentDispatcher);
            Dispatcher.Run();
        }) { IsBackground = true, Name = "Add-in UI" };
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        return started.Task.Result;
    }

    public void InvokeOnUIThread(Action action, bool runAsync = false)
    {
        if (runAsync)
            UiThread.BeginInvoke(action);
        else
            InvokeOnUIThread(() => { action(); return true; });
    }

    /// <summary>
    /// Runs the function on the UI thread and waits for it; its exception is thrown to the caller, as by WPF's Invoke.
    /// </summary>
    public T InvokeOnUIThread<T>(Func<T> func) => UiThread.CheckAccess() ? func() : InvokeOnUIThreadAsync(func).GetAwaiter().GetResult();

    /// <summary>
    /// Through BeginInvoke: Mono's Dispatcher has no InvokeAsync&lt;T&gt;, and its Invoke from another thread never returns.
    /// </summary>
    public Task<T> InvokeOnUIThreadAsync<T>(Func<T> func)
    {
        var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        UiThread.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
        {
            try
            {
                done.SetResult(func());
            }
            catch (Exception e)
            {
                done.SetException(e);
            }
        }));
        return done.Task;
    }

    public void SetEaRepository(IExtendedRepository repo) => _eaRepository = repo;

    public bool IsEaRepositorySet() => _eaRepository != null;

    public void SetConnectorNames(string connectorId, string productDisplayName, string applicationFolderId)
    {
        _connectorNames = (connectorId, productDisplayName, applicationFolderId);
    }

    public void SetForgroundWindowToEa()
    {
        var window = EaMainWindow();
        if (window != IntPtr.Zero)
            SetForegroundWindow(window);
    }

    public void DisableEAWindow()
    {
        var window = EaMainWindow();
        if (window != IntPtr.Zero)
            EnableWindow(window, false);
    }

    public ProgressBarWindow ShowProgressWindow(ProgressBarViewModel progressBarViewModel, WindowStartupLocation startupLocation = WindowStartupLocation.CenterOwner, Window owner = null) =>
        InvokeOnUIThread(() => Show(new ProgressBarWindow(), progressBarViewModel, startupLocation, owner));

    public void CloseProgressWindow(ProgressBarWindow progressBar) => InvokeOnUIThread(() => progressBar?.Close());

    public ExtendedProgressBarWindow ShowExtendedProgressWindow(IExtendedProgressViewModel progressBarViewModel, WindowStartupLocation startupLocation = WindowStartupLocation.CenterOwner, Window owner = null) =>
        InvokeOnUIThread(() => Show(new ExtendedProgressBarWindow(), progressBarViewModel, startupLocation, owner));

    public void CloseExtendedProgressWindow(ExtendedProgressBarWindow progressBar) => InvokeOnUIThread(() => progressBar?.Close());

    /// <summary>
    /// Shows the window for the view model; ends with the view model's result when it closes the UI, or unsuccessful when the
    /// window is closed otherwise.
    /// </summary>
    public async Task<(bool success, TResult result)> ShowWindowAndWaitAsync<TWindow, TResult>(IDialogViewModelBase<TResult> viewModel, DialogScope scope,
        WindowStartupLocation startupLocation = WindowStartupLocation.CenterOwner, Window owner = null)
        where TWindow : Window, new()
    {
        var closed = new TaskCompletionSource<(bool, TResult)>(TaskCreationOptions.RunContinuationsAsynchronously);
        await InvokeOnUIThreadAsync(() =>
        {
            var window = Show(new TWindow(), viewModel, startupLocation, owner ?? GetOwnerWindow(scope));
            viewModel.CloseUi += (sender, result) =>
            {
                closed.TrySetResult((true, result));
                UiThread.BeginInvoke(() => window.Close());
            };
            window.Closed += (sender, e) =>
            {
                _dialogWindows.TryRemove(scope, out _);
                closed.TrySetResult((false, default));
            };
            _dialogWindows[scope] = window;
            _lastScope = scope;
            return window;
        }).ConfigureAwait(false);
        return await closed.Task.ConfigureAwait(false);
    }

    public IWaitCursorScope ShowWaitCursor(IBusyViewModel busyViewModel) => new WaitCursorScope(busyViewModel, this);

    public IWaitCursorScope ShowWaitCursor() => new WaitCursorScope(null, this);

    public IProgressBarScope ShowProgressBar() => ShowProgressBar(string.Empty);

    public IProgressBarScope ShowProgressBar(string text)
    {
        var progressBar = new ProgressBarScope(this, text);
        progressBar.Show(text);
        return _progressBar = progressBar;
    }

    public void HideProgressBar() => _progressBar?.Hide();

    /// <summary>
    /// EA reloads the whole model (package 0).
    /// </summary>
    public Task ReloadProjectAsync() => Task.Run(() => _eaRepository.ReloadPackage(0));

    /// <summary>
    /// Ready while EA's process runs and answers.
    /// </summary>
    public Task<bool> IsEaWindowReadyAsync() => Task.Run(() =>
    {
        using var process = Process.GetProcessById(EaProcessId);
        return !process.HasExited && process.Responding;
    });

    /// <summary>
    /// The open add-in window of the scope (of the last scope for UseLastScope); null, meaning EA's window, for none.
    /// </summary>
    public Window GetOwnerWindow(DialogScope dialogScope) =>
        _dialogWindows.TryGetValue(dialogScope == DialogScope.UseLastScope ? _lastScope : dialogScope, out var window) ? (Window)window : null;

    public bool AnyUnsavedDiagram() => _eaRepository.AnyUnsavedDiagram();

    private static TWindow Show<TWindow>(TWindow window, object viewModel, WindowStartupLocation startupLocation, Window owner)
        where TWindow : Window
    {
        window.DataContext = viewModel;
        window.WindowStartupLocation = startupLocation;
        window.Owner = owner;
        window.Show();
        return window;
    }

    private IntPtr EaMainWindow()
    {
        if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            return IntPtr.Zero;
        using var process = Process.GetProcessById(EaProcessId);
        return process.MainWindowHandle;
    }

    [DllImport("user32.dll")]
    private static extern bool SetForegroundWindow(IntPtr hWnd);

    [DllImport("user32.dll")]
    private static extern bool EnableWindow(IntPtr hWnd, bool enable);
}

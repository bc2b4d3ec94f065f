// ReSharper disable InconsistentNaming

using AlraNex.Connect.Common.ApiConnector.Contracts;
using Nito.AsyncEx;

namespace AlraNex.Connect.Common.Connector.Contract;

public interface IExtendedProgressBarScope: IProgressBarScope
{
    IReadOnlyList<IProgressDetailStep> ProgressSteps { get; }

    /// <summary>
    /// parentStep defaults to null, so a step is added without a parent unless one is given.
    /// </summary>
    IProgressDetailStep AddProgressStep(string text, bool isIndeterminate = false, IProgressDetailStep parentStep = null);

    void RemoveDoneSteps();

    /// <summary>
    /// This task will reset all prepared steps that are in state Waiting or Done
    /// back to state Wait and will also remove steps that aren't prepared.
    /// We need the async to make sure that first all tasks are updated and the nv call the method to update the final state!
    /// </summary>
    Task ResetAllAsync();

    void PauseExecution();

    void ContinueExecution();

    bool AllowPause { get; set; }

    bool AllowCancellation { get; set; }

    /// <summary>
    /// The token is exposed read-only. Cancellation is requested through TriggerCancellation.
    /// </summary>
    CancellationToken CancellationToken { get; }

    /// <summary>
    /// Nito's AsyncManualResetEvent completes WaitAsync only while the event is set. Awaiters stay
    /// pending while it is reset.
    /// </summary>
    AsyncManualResetEvent WaitEvent { get; }

    /// <summary>
    /// ParallelOptions.MaxDegreeOfParallelism rejects 0, accepting only -1 or a positive value. The
    /// default of 0 therefore cannot be copied into it unchanged.
    /// </summary>
    ParallelOptions GetParallelOptions(int mxDegreeOfParallelism = 0);

    void TriggerCancellation();
}

public interface IProgressBarScope: IDisposable
{
    bool IsDisposed { get; }

    void Hide();
    void Show();
    void Show(string text);

    void Update(string text);

    void ShowProgressBar();
    void UpdateProgressBar(double progress);
    void UpdateProgressBar(string stepDetailText, double progress);
    void HideProgressBar();

    void ProgressChanged(object sender, IConnectorProgress e);
}

public interface IMessageWriter
{
    void WriteOutput(string output, params object[] args);
}

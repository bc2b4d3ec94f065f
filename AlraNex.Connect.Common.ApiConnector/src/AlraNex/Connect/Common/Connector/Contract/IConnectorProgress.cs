// ReSharper disable InconsistentNaming

using System.Collections.Generic;

namespace AlraNex.Connect.Common.Connector.Contract;

public interface IConnectorProgress: IDisposable
{
    /// <summary>
    /// This allows to display a progress bar next to the tree.
    /// </summary>
    IExtendedProgressBarScope ExtendedProgressBar { get; }

    /// <summary>
    /// Gets the number of steps that are already done in a multi step
    /// process or task.
    /// </summary>
    uint ItemsDone { get; }

    /// <summary>
    /// Gets a value between 0 and 100 that indicates the current progress.
    /// </summary>
    double PercentProgress { get; }

    /// <summary>
    /// Gets the total number of steps of a multi step process or task.
    /// </summary>
    uint TotalCount { get; }

    /// <summary>
    /// Progress&lt;T&gt; captures the SynchronizationContext that is current when it is
    /// constructed. Reports are posted there, not run on the reporting thread.
    /// </summary>
    Progress<IConnectorProgress> ProgressCallback { get; }

    /// <summary>
    /// Creates a scope that can be used to track a sub process or
    /// a related part of work that may contain sub steps for a multi step process.
    /// </summary>
    /// <param name="text">The text that should be displayed in the dialogue.</param>
    /// <param name="detailStepCount">The number of detail steps that are used in the dialogue.</param>
    /// <param name="isIndeterminate">TRUE when the progress bar shall display an endless series, that dows not have a specific number of steps to ge executed.</param>
    ConnectorProgressScope CreateScope(string text, int detailStepCount = 0, bool isIndeterminate = false);

    /// <summary>
    /// Scopes are exposed read-only, so new scopes are added only through CreateScope.
    /// </summary>
    IReadOnlyList<ConnectorProgressScope> ProgressScopes { get; }

    /// <summary>
    /// The count is passed as int here, while TotalCount is exposed as uint.
    /// </summary>
    Task SetTotalCountAsync(int totalCount);

    void StepDone();


    /// <summary>
    /// The task that shows the dialogue and displays the progress
    /// state will call this method when a sub task shall pause its work.
    /// </summary>
    Task PauseAsync(CancellationToken cancellationToken);

    void SetCancelAndPauseCommandState(bool enableCancel, bool enablePause);
}

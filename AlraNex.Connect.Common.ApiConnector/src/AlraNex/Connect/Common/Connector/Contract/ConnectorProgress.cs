/*
 * Tracks the overall progress of a connector run as items done against a total, and forwards each
 * change to a Progress<T> callback and, when one is given, to an extended progress bar. Every
 * scope created through CreateScope or a scope's CreateSubProgressStep adds one to the total and
 * counts one item done when it is disposed, so opening and closing scopes moves the fraction.
 * SetTotalCountAsync restarts the count, and Dispose closes all open scopes and detaches the bar's
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using Nito.AsyncEx;

namespace AlraNex.Connect.Common.Connector.Contract
{
    public class ConnectorProgress : IConnectorProgress, IDisposable
    {
        /// <summary>
        /// Same object as ProgressCallback, held through the interface because Progress&lt;T&gt;
        /// implements Report only explicitly.
        /// </summary>
        private readonly IProgress<IConnectorProgress> _progressHandler;
        /// <summary>
        /// Guards the scope list and the total in AddScope and RemoveScope; AsyncLock is not
        /// reentrant, so neither method may run again on a thread that already holds it.
        /// </summary>
        private readonly AsyncLock _lock = new AsyncLock();
        /// <summary>
        /// Returns an instance without a progress bar: counting and callbacks still work, while
        /// pausing, command state and bar updates do nothing.
        /// </summary>
        public static ConnectorProgress Empty()
        {
            return new ConnectorProgress(null);
        }
        private readonly IExtendedProgressBarScope? _progressBar;
        private readonly List<ConnectorProgressScope> _progressScopes;
        public ConnectorProgress(IExtendedProgressBarScope? progressBar)
        {

            _progressScopes = new List<ConnectorProgressScope>();
            _progressBar = progressBar;
            // Progress<T> captures the SynchronizationContext current at construction, so
            // ProgressChanged handlers, including the bar's, run on that context or else on the
            // thread pool.
            ProgressCallback = new Progress<IConnectorProgress>();
            _progressHandler = ProgressCallback;
            if (progressBar != null)
            {
                ProgressCallback.ProgressChanged += progressBar.ProgressChanged;
            }
        }

        private uint _totalCount = 0;
        private uint _itemsDone = 0;
        private bool _disposed;

        public uint TotalCount { get => _totalCount; }

        public uint ItemsDone { get => _itemsDone; }

        /// <summary>
        /// A fraction between 0 and 1, not a percentage: 3 of 4 items gives 0.75. A zero total
        /// returns 0 instead of the NaN that 0 / 0.0 would give.
        /// </summary>
        public double PercentProgress
        {
            get
            {
                if (TotalCount != 0)
                {
                    return _itemsDone / (double)TotalCount;
                }
                return 0;
            }
        }

        public Progress<IConnectorProgress> ProgressCallback { get; }

        public IExtendedProgressBarScope? ExtendedProgressBar { get => _progressBar; }

        public async Task PauseAsync(CancellationToken cancellationToken)
        {
            if (_progressBar != null)
            {
                // warten, ob damit fortgesetzt werden soll
                await _progressBar.WaitEvent.WaitAsync(cancellationToken);
            }
        }

        public IReadOnlyList<ConnectorProgressScope> ProgressScopes => _progressScopes;

        /// <summary>
        /// Restarts counting: the bar is reset, every open scope is disposed and then the counters
        /// are replaced, so the scopes' steps do not count. A negative count wraps to a very large
        /// uint when cast.
        /// </summary>
        public async Task SetTotalCountAsync(int totalCount)
        {
            if (_progressBar != null)
            {
                await _progressBar.ResetAllAsync();
            }

            ResetAllScopes();
            _itemsDone = 0;
            _totalCount = (uint)totalCount;
            ReportProgress();

        }
        /// <summary>
        /// Stops at TotalCount, so extra steps leave the fraction at 1.0 but still report.
        /// </summary>
        public void StepDone()
        {
            if (_itemsDone < TotalCount)
            {
                _itemsDone++;
            }
            ReportProgress();
        }

        public void SetCancelAndPauseCommandState(bool enableCancel, bool enablePause)
        {
            if (_progressBar != null)
            {
                _progressBar.AllowPause = enablePause;
                _progressBar.AllowCancellation = enableCancel;
            }
        }

        /// <summary>
        /// Each new scope raises the total by one, so SetTotalCountAsync(4) followed by one
        /// CreateScope gives a total of 5. With a bar the scope gets a top-level step without a
        /// parent; without a bar a SimpleProgressStep is used instead.
        /// </summary>
        public ConnectorProgressScope CreateScope(string text, int detailStepCount = 0, bool isIndeterminate = false)
        {
            ConnectorProgressScope result;
            if (_progressBar is null)
            {
                result = new ConnectorProgressScope(this, new SimpleProgressStep(), detailStepCount);
            }
            else
            {
                var detailStep = _progressBar.AddProgressStep(text, isIndeterminate, null);
                result = new ConnectorProgressScope(this, detailStep, detailStepCount);
            }
            AddScope(result);
            return result;
        }

        internal void AddScope(ConnectorProgressScope connectorProgressScope)
        {
            using (_lock.Lock())
            {
                _progressScopes.Add(connectorProgressScope);
                _totalCount++;
                ReportProgress();
            }
        }
        /// <summary>
        /// Called from a scope's Dispose; it counts that scope as one finished item before dropping
        /// it from the list.
        /// </summary>
        internal void RemoveScope(ConnectorProgressScope connectorProgressScope)
        {
            using (_lock.Lock())
            {
                StepDone();

                _progressScopes.Remove(connectorProgressScope);
            }
        }

        /// <summary>
        /// Reports this object itself, so handlers read the live counters rather than a snapshot;
        /// the bar gets an empty text and the fraction.
        /// </summary>
        private void ReportProgress()
        {
            _progressHandler.Report(this);
            _progressBar?.UpdateProgressBar("", PercentProgress);
        }

        private void ResetAllScopes()
        {
            // Iterates over a copy because each Dispose calls RemoveScope, which removes from
            // _progressScopes and would break enumeration of the original list.
            foreach (var progressScope in new List<ConnectorProgressScope>(_progressScopes))
            {
                progressScope.Dispose();
            }
            _progressScopes.Clear();
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the first call has an effect: it disposes the open scopes and unsubscribes the bar,
        /// so the callback stops reaching it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    ResetAllScopes();
                    if (_progressBar is not null)
                        ProgressCallback.ProgressChanged -= _progressBar.ProgressChanged;
                }
                _disposed = true;
            }
        }
    }
}

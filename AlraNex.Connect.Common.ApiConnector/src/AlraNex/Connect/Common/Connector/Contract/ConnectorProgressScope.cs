/*
 * Represents one open step of a ConnectorProgress, with its own index and count that are pushed as
 * a fraction to an IProgressDetailStep for display. The owner counts the scope as one more item
 * when it is added and as one item done when it is disposed, while the index and count here only
 * drive the detail step. Sub-steps become new scopes registered with the same owner and nested
 * under this scope's detail step.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using AlraNex.Connect.Common.ApiConnector.Contracts;
using Nito.AsyncEx;

namespace AlraNex.Connect.Common.Connector.Contract
{
    public class ConnectorProgressScope : IDisposable
    {
        /// <summary>
        /// Per-scope lock that serializes updates of index and count; it is separate from the
        /// owner's lock.
        /// </summary>
        private readonly AsyncLock _lock = new AsyncLock();
        private readonly ConnectorProgress _connectorProgress;
        private bool _disposed;
        private int _scopeCount;
        private int _progressIndex;
        private readonly IProgressDetailStep _scopeDetail;

        public ConnectorProgressScope(ConnectorProgress connectorProgress, IProgressDetailStep progressStep, int scopeCount)
        {
            _connectorProgress = connectorProgress;

            _scopeDetail = progressStep;
            _scopeCount = scopeCount;
        }

        public IProgressDetailStep ScopeDetail
        {
            get => _scopeDetail;
        }

        public int TotalCount
        {
            get
            {
                return _scopeCount;
            }
        }

        public int ProgressIndex
        {
            get
            {
                return _progressIndex;
            }
        }

        /// <summary>
        /// Clamps before storing: SetProgress(15, 10) stores index 10 of 10, and SetProgress(2, 0)
        /// stores index 1 of 1.
        /// </summary>
        public void SetProgress(int index, int totalCount)
        {
            using (_lock.Lock())
            {
                totalCount = Math.Clamp(totalCount, 1, int.MaxValue);
                index = Math.Clamp(index, 0, totalCount);

                _scopeCount = totalCount;
                _progressIndex = index;
                ScopeDetail?.SetProgress(index, totalCount);
            }
        }

        public Task PauseAsync(CancellationToken cancellationToken)
        {
            return _connectorProgress.PauseAsync(cancellationToken);
        }

        /// <summary>
        /// Never passes the count: with 10 total and index 8, IncreaseProgress(5) adds only 2, and
        /// a negative amount adds nothing. While the count is 0, as after construction with the
        /// default, nothing advances until SetProgress sets a count.
        /// </summary>
        public void IncreaseProgress(int increaseAmount = 1)
        {
            using (_lock.Lock())
            {
                var remainingProgress = _scopeCount - _progressIndex;
                increaseAmount = Math.Clamp(increaseAmount, 0, remainingProgress);
                _progressIndex += increaseAmount;
                ScopeDetail?.SetProgress(_progressIndex, _scopeCount);
            }
        }

        /// <summary>
        /// The child is registered with the owner like a top-level scope, raising its total by one,
        /// and must be disposed on its own.
        /// </summary>
        public ConnectorProgressScope CreateSubProgressStep(string text, int subTotalCount = 0)
        {
            ConnectorProgressScope result;
            if (ScopeDetail is null)
            {
                result = new ConnectorProgressScope(_connectorProgress, new SimpleProgressStep(), subTotalCount);
            }
            else
            {
                result = new ConnectorProgressScope(_connectorProgress, ScopeDetail.AddSubStep(text), subTotalCount);
            }

            _connectorProgress.AddScope(result);
            return result;
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Removing from the owner first counts the step as done; then the detail step is finished,
        /// which on a SimpleProgressStep sets it to full and disposes its sub-steps.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _connectorProgress?.RemoveScope(this);
                    ScopeDetail.Dispose();
                }
                _disposed = true;
            }
        }
    }
}

// Stand-in for the package RateLimiter (not served): a time limiter that delays each call until every constraint
// allows it. Only the members the project calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RateLimiter
{
    /// <summary>A rule that makes a caller wait until one more call is allowed.</summary>
    public interface IAwaitableConstraint
    {
        Task WaitForReadinessAsync(CancellationToken cancellationToken);
    }

    /// <summary>At most <c>count</c> calls start within any window of length <c>interval</c>.</summary>
    public class CountByIntervalAwaitableConstraint : IAwaitableConstraint
    {
        private readonly int _count;
        private readonly TimeSpan _interval;
        private readonly Queue<DateTime> _starts = new Queue<DateTime>();
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1, 1);

        public CountByIntervalAwaitableConstraint(int count, TimeSpan interval)
        {
            if (count <= 0)
                throw new ArgumentOutOfRangeException(nameof(count));
            _count = count;
            _interval = interval;
        }

        public async Task WaitForReadinessAsync(CancellationToken cancellationToken)
        {
            await _lock.WaitAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                if (_starts.Count >= _count)
                {
                    var wait = _starts.Dequeue() + _interval - DateTime.UtcNow;
                    if (wait > TimeSpan.Zero)
                        await Task.Delay(wait, cancellationToken).ConfigureAwait(false);
                }

                _starts.Enqueue(DateTime.UtcNow);
            }
            finally
            {
                _lock.Release();
            }
        }
    }

    /// <summary>Runs calls once all its constraints are ready.</summary>
    public class TimeLimiter
    {
        private readonly IAwaitableConstraint[] _constraints;

        private TimeLimiter(IAwaitableConstraint[] constraints) => _constraints = constraints;

        public static TimeLimiter Compose(params IAwaitableConstraint[] constraints) => new TimeLimiter(constraints.ToArray());

        public async Task<T> Enqueue<T>(Func<Task<T>> perform, CancellationToken cancellationToken = default)
        {
            await WaitAsync(cancellationToken).ConfigureAwait(false);
            return await perform().ConfigureAwait(false);
        }

        public async Task<T> Enqueue<T>(Func<T> perform, CancellationToken cancellationToken = default)
        {
            await WaitAsync(cancellationToken).ConfigureAwait(false);
            return perform();
        }

        private async Task WaitAsync(CancellationToken cancellationToken)
        {
            foreach (var constraint in _constraints)
                await constraint.WaitForReadinessAsync(cancellationToken).ConfigureAwait(false);
        }
    }
}

/*
 * Throttles every API call made through it: one async lock lets a single call run at a time, and a
 * composed TimeLimiter holds each call back until it fits both a per-second and a per-minute
 * window. It starts at 5 per second and 500 per minute. The first retry wait an executor requests
 * switches it to 1 per second and 120 per minute. The sync and async paths share the same lock and
 * limiter.
 */
using Nito.AsyncEx;
using NLog;
using RateLimiter;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi
{
    /// <summary>
    /// Container for synchronized and rate limited access to the Api
    /// </summary>
    public class ApiLimiter
    {
        private static readonly new Logger _logger = LogManager.GetCurrentClassLogger();
        public const int DEFAULT_MAX_PER_SECOND = 5;
        public const int DEFAULT_MAX_PER_MINUTE = 500;
        public const int ERROR_MAX_PER_SECOND = 1;
        public const int ERROR_MAX_PER_MINUTE = 120;
        private readonly AsyncLock _asyncLock = new AsyncLock();
        private TimeLimiter _defaultConstraint;
        /// <summary>
        /// Set by the first positive retry wait and cleared nowhere in this class, so later waits
        /// keep whatever limits were set since then.
        /// </summary>
        private bool _errorMode;
        /// <summary>
        /// Clamped to zero or above; zero means no constraint for that window.
        /// </summary>
        private int _maxPerSecond;
        private int _maxPerMinute;

        public ApiLimiter()
        {
            _asyncLock = new AsyncLock();
            // Default CB limits are 5/s and 500/min
            SetTimeLimiter(DEFAULT_MAX_PER_SECOND, DEFAULT_MAX_PER_MINUTE);
        }

        public int MaxCallsPerSecond
        {
            get { return _maxPerSecond; }
        }

        public int MaxCallsPerMinute
        {
            get { return _maxPerMinute; }
        }

        public bool LimitIsActive
        {
            get { return _defaultConstraint != null; }
        }

        public T Enqueue<T>(Func<T> function)
        {
            // _asyncLock prevents multiple threads from using the shared resource at the same time.
            using (_asyncLock.Lock())
            {
                // The lock is held across the rate-limit wait too, so queued callers are let
                // through one by one.
                if (_defaultConstraint != null)
                {
                    // Blocks until the limiter has run the function; GetAwaiter().GetResult()
                    // rethrows its exception unwrapped, which the executors' ApiException catch
                    // relies on.
                    return _defaultConstraint.Enqueue(function).GetAwaiter().GetResult();
                }
                else
                {
                    return function();
                }
            }
        }

        public async Task<T> EnqueueAsync<T>(Func<Task<T>> function)
        {
            // _asyncLock prevents multiple threads from using the shared resource at the same time.
            using (await _asyncLock.LockAsync().ConfigureAwait(continueOnCapturedContext: false))
            {
                if (_defaultConstraint != null)
                {
                    return await _defaultConstraint.Enqueue(function).ConfigureAwait(continueOnCapturedContext: false);
                }
                else
                {
                    return await function().ConfigureAwait(continueOnCapturedContext: false);
                }
            }
        }

        public void SetTimeLimiter(int maxPerSecond, int maxPerMinute)
        {
            _maxPerSecond = maxPerSecond < 0 ? 0 : maxPerSecond;
            _maxPerMinute = maxPerMinute < 0 ? 0 : maxPerMinute;
            if (maxPerSecond == 0 && maxPerMinute == 0)
            {
                _logger.Info($"ApiLimiter - no limiter is active.");
            }
            else
            {
                _logger.Info($"ApiLimiter - Call limit set to maximum {maxPerSecond}/s and {maxPerMinute}/min");
            }
            // Only positive limits add a window; when both are zero or negative the list stays
            // empty and _defaultConstraint becomes null, making LimitIsActive false and Enqueue
            // call the function directly.
            List<IAwaitableConstraint> constraints = new List<IAwaitableConstraint>();
            if (maxPerSecond > 0)
            {
                constraints.Add(new CountByIntervalAwaitableConstraint(maxPerSecond, TimeSpan.FromSeconds(1)));
            }
            if (maxPerMinute > 0)
            {
                constraints.Add(new CountByIntervalAwaitableConstraint(maxPerMinute, TimeSpan.FromMinutes(1)));
            }
            if (constraints.Count > 0)
            {
                // A call must satisfy every window: with 10/s and 500/min, after 500 calls in 50
                // seconds the next one waits until the oldest leaves the one-minute window.
                _defaultConstraint = TimeLimiter.Compose(constraints.ToArray());
            }
            else
            {
                _defaultConstraint = null;
            }
        }

        public void RetryInSeconds(int retryInSeconds)
        {
            // Zero or negative waits, such as a parsed retryAfterSecond of 0, return without
            // changing the limits.
            if (retryInSeconds <= 0)
            {
                return;
            }
            if (!_errorMode)
            {
                _errorMode = true;
                SetTimeLimiter(ERROR_MAX_PER_SECOND, ERROR_MAX_PER_MINUTE);
            }
            Thread.Sleep(TimeSpan.FromSeconds(retryInSeconds));
        }

        public async Task RetryInSecondsAsync(int retryInSeconds)
        {
            if (retryInSeconds <= 0)
            {
                return;
            }
            if (!_errorMode)
            {
                _errorMode = true;
                SetTimeLimiter(ERROR_MAX_PER_SECOND, ERROR_MAX_PER_MINUTE);
            }
            await Task.Delay(TimeSpan.FromSeconds(retryInSeconds))
                .ConfigureAwait(continueOnCapturedContext: false);
        }

        public void DisableLimiter()
        {
            SetTimeLimiter(0, 0);
        }

    }
}

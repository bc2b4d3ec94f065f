using System;
using System.Threading;
using System.Threading.Tasks;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi
{
    /// <summary>
    /// Enqueues calls to the Codebeamer API
    /// </summary>
    public static class ApiCall
    {
        public const string EXTENDED_API_LOGGER_NAME = "ExtendedApiLogger";

        /// <summary>
        /// One limiter instance is shared by both executers, so sync and async calls count against
        /// the same per-second and per-minute budget.
        /// </summary>
        private static readonly ApiLimiter _apiLimiter = new ApiLimiter();
        /// <summary>
        /// A single-slot semaphore serializes every call, sync or async, so at most one API call
        /// and its retries are in flight at a time.
        /// </summary>
        private static readonly SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);
        private static readonly ApiCallExecute _apiCallExecuter = new ApiCallExecute(_apiLimiter);
        private static readonly ApiCallExecuteAsync _apiCallAsyncExecuter = new ApiCallExecuteAsync(_apiLimiter);

        /// <summary>
        /// Configure the  Api limiter with the maximum number of calls per second/minute.
        /// As default the limiter uses its default limits, set a limit in order to avoid
        /// 429 "Too many requests" from the API. A value of 0 disables the respective limit.
        /// </summary>
        /// <param name="maxPerSecond">the maximum number of calls per second</param>
        /// <param name="maxPerMinute">the maximum number of calls per minute</param>
        public static void ConfigureLimiter(int maxPerSecond, int maxPerMinute)
            => _apiLimiter.SetTimeLimiter(maxPerSecond, maxPerMinute);

        /// <summary>
        /// Enable or disable retrying Api calls that failed with 401.
        /// If apiCall includes renewing the token, this should be set to false.
        /// </summary>
        /// <param name="retryOnException">Whether to retry on 401</param>
        public static void RetryOnException(bool retryOnException)
        {
            // Both executers must get the same setting, otherwise sync and async calls would treat
            // a 401 differently.
            _apiCallExecuter.RetryOnException = retryOnException;
            _apiCallAsyncExecuter.RetryOnException = retryOnException;
        }

        public static T Execute<T>(Func<T> apiCall)
        {
            // Blocks until the previous call, including all its retry waits, has finished.
            _semaphoreSlim.Wait();
            try
            {
                return _apiCallExecuter.Execute(apiCall);
            }
            finally
            {
                // Released in finally so a call that throws after its last retry still frees the
                // slot for the next caller.
                _semaphoreSlim.Release();
            }
        }

        public async static Task<T> ExecuteAsync<T>(Func<Task<T>> apiCall)
        {
            // The async path waits on the same semaphore, so a pending sync call also holds up
            // async callers and the other way round.
            await _semaphoreSlim.WaitAsync().ConfigureAwait(false);
            try
            {
                return await _apiCallAsyncExecuter.ExecuteAsync(apiCall).ConfigureAwait(false);
            }
            finally
            {
                _semaphoreSlim.Release();
            }
        }

    }
}

/*
 * Runs a synchronous API call through the shared limiter and repeats it when the call throws an
 * ApiException with a retryable status. A 429 passes the wait time parsed from the error text to
 * the limiter, which switches to its slower error limits and blocks the thread for that time. A
 * 415, or a 401 while RetryOnException is set, waits ten seconds the same way. Any other
 * exception, and any status whose attempt limit is reached, is rethrown unchanged.
 */
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using NLog;
using System;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi
{
    /// <summary>
    /// Executes Api calls and handles retrying on Api throttle errors
    /// </summary>
    public class ApiCallExecute : ApiCallBase
    {
        internal ApiCallExecute(ApiLimiter apiLimiter) : base(apiLimiter)
        {
        }

        public T Execute<T>(Func<T> apiCall)
        {
            // One counter serves both kinds of retry: a 429 allows up to 10 executions and a 401
            // or 415 up to 3, so after five throttled attempts (attemptNr 6) a 401 is rethrown at
            // once.
            int attemptNr = 1;
            bool retryExecution = false;
            T result = default;
            do
            {
                try
                {
                    if (_logger.IsDebugEnabled)
                    {
                        _logger.Debug($"Executing ApiCall. (retryExecution: {retryExecution}, {_apiLimiter.MaxCallsPerSecond}/{_apiLimiter.MaxCallsPerMinute})");
                    }
                    result = _apiLimiter.Enqueue(apiCall);
                    if (_logger.IsDebugEnabled)
                    {
                        _logger.Debug($"ApiCall executed without exception ({attemptNr}, {DateTime.Now:HH:mm:ss.fff})");
                    }
                    return result;
                }
                catch (ApiException apiException)
                {
                    retryExecution = false;
                    if (apiException.ErrorCode == 429)
                    {
                        if (attemptNr >= MAX_NUMBER_OF_ATTEMPTS)
                        {
                            _logger.Warn("Maximum number of attempts reached. Giving up.");
                            throw;
                        }
                        int waitTimeInSeconds = ApiCallBase.ReadWaitTimeFromErrorMessage(apiException.Message);
                        attemptNr++;
                        _logger.Warn($"Delay for {waitTimeInSeconds} seconds - to {DateTime.Now.AddSeconds(waitTimeInSeconds):HH:mm:ss.fff}");
                        System.Diagnostics.Trace.WriteLine($"Delay for {waitTimeInSeconds} seconds - to {DateTime.Now.AddSeconds(waitTimeInSeconds):HH:mm:ss.fff}");
                        // Runs after Enqueue has released the limiter's lock, but ApiCall still
                        // holds its semaphore, so other callers wait out this sleep too.
                        _apiLimiter.RetryInSeconds(waitTimeInSeconds);
                        retryExecution = true;
                    }
                    if ((RetryOnException && apiException.ErrorCode == 401) || apiException.ErrorCode == 415)
                    {
                        if (attemptNr >= MAX_RETRIES_ON_EXCEPTION)
                        {
                            _logger.Warn($"Maximum number of retries reached. Giving up.");
                            throw;
                        }
                        attemptNr++;
                        if (_logger.IsDebugEnabled)
                        {
                            _logger.Debug($"Waiting for {EXCEPTION_WAIT_TIME_IN_SECONDS} seconds before retry number {attemptNr}.");
                        }
                        _apiLimiter.RetryInSeconds(EXCEPTION_WAIT_TIME_IN_SECONDS);
                        retryExecution = true;
                    }
                    // Reached for any status other than 429, 415 or a retried 401, so such
                    // exceptions go back to the caller without a wait.
                    if (!retryExecution)
                    {
                        throw;
                    }
                }
            } while (retryExecution);

            if (_logger.IsDebugEnabled)
            {
                _logger.Debug($"ApiCall executed without exception.");
            }
            return result;
        }

    }
}

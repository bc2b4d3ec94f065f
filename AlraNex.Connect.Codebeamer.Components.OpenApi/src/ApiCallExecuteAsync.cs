/*
 * Async counterpart of the synchronous executor: it awaits the call through the shared limiter and
 * retries on ApiException and also on FlurlHttpException. Waits are awaited with Task.Delay inside
 * the limiter instead of blocking a thread, and continuations skip the captured context. Both
 * catch blocks share one attempt counter, so retries of either exception type count against the
 * same limits of 10 attempts for 429 and 3 for 401 and 415.
 */
using AlraNex.Connect.Codebeamer.Components.OpenApi.Client;
using Flurl.Http;
using NLog;
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi
{
    /// <summary>
    /// Executes async Api calls and handles retrying on Api throttle errors
    /// </summary>
    public class ApiCallExecuteAsync : ApiCallBase
    {
        internal ApiCallExecuteAsync(ApiLimiter apiLimiter) : base(apiLimiter)
        {
        }

        public async Task<T> ExecuteAsync<T>(Func<Task<T>> apiCall)
        {
            // Starts at 1 and is raised before each retry; a 429 fails once it reaches 10, so the
            // call runs at most ten times with nine waits between runs.
            int attemptNr = 1;
            bool retryExecution = false;
            T result = default;
            do
            {
                try
                {
                    if (_logger.IsDebugEnabled)
                    {
                        _logger.Debug($"ExecuteAsync ApiCall. (retryExecution: {retryExecution}, {_apiLimiter.MaxCallsPerSecond}/{_apiLimiter.MaxCallsPerMinute})");
                    }
                    // Exceptions from the awaited call come out unwrapped, so the catch blocks
                    // below see ApiException or FlurlHttpException directly.
                    result = await _apiLimiter.EnqueueAsync(apiCall).ConfigureAwait(continueOnCapturedContext: false);
                    if (_logger.IsDebugEnabled)
                    {
                        _logger.Debug($"ApiCall executed async without exception ({attemptNr}, {DateTime.Now:HH:mm:ss.fff})");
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
                        // Switches the shared limiter to 1/s and 120/min on its first use, then
                        // waits asynchronously; ApiCall keeps its semaphore during the wait, so
                        // other callers queue behind it.
                        await _apiLimiter.RetryInSecondsAsync(waitTimeInSeconds).ConfigureAwait(continueOnCapturedContext: false);
                        retryExecution = true;
                    }
                    // With attemptNr already at 3 or more from earlier retries, a 401 or 415 here
                    // is rethrown at once.
                    if ((RetryOnException && apiException.ErrorCode == 401) || apiException.ErrorCode == 415)
                    {
                        if (attemptNr >= MAX_RETRIES_ON_EXCEPTION)
                        {
                            _logger.Warn($"Maximum number of retries reached. Giving up.");
                            throw;
                        }
                        attemptNr++;
                        _logger.Warn($"Waiting for {EXCEPTION_WAIT_TIME_IN_SECONDS} seconds before retry number {attemptNr}.");
                        await _apiLimiter.RetryInSecondsAsync(EXCEPTION_WAIT_TIME_IN_SECONDS).ConfigureAwait(continueOnCapturedContext: false);
                        retryExecution = true;
                    }
                    if (!retryExecution)
                    {
                        throw;
                    }
                }
                catch (FlurlHttpException flurlEx)
                {
                    retryExecution = false;
                    // StatusCode is null when no response arrived, for example on a timeout; null
                    // matches none of the checks, so the exception is rethrown without a retry.
                    if (flurlEx.StatusCode == 429)
                    {
                        if (attemptNr >= MAX_NUMBER_OF_ATTEMPTS)
                        {
                            _logger.Warn("Maximum number of attempts reached. Giving up.");
                            // Gives the caller an ApiException with code 429, the same type the
                            // ApiException branch above rethrows, instead of the Flurl exception.
                            throw new ApiException(429, "Too many requests");
                        }
                        // A fixed 3 seconds, because the Flurl exception's text is not parsed for
                        // a retry time as the ApiException's is.
                        int waitTimeInSeconds = 3;
                        attemptNr++;
                        _logger.Warn($"Delay for {waitTimeInSeconds} seconds - to {DateTime.Now.AddSeconds(waitTimeInSeconds):HH:mm:ss.fff}");
                        Trace.WriteLine($"Delay for {waitTimeInSeconds} seconds - to {DateTime.Now.AddSeconds(waitTimeInSeconds):HH:mm:ss.fff}");
                        await _apiLimiter.RetryInSecondsAsync(waitTimeInSeconds).ConfigureAwait(continueOnCapturedContext: false);
                        retryExecution = true;
                    }
                    // A 415 is retried whatever RetryOnException says, and a 401 only while it is
                    // true.
                    if ((RetryOnException && flurlEx.StatusCode == 401) || flurlEx.StatusCode == 415)
                    {
                        if (attemptNr >= MAX_RETRIES_ON_EXCEPTION)
                        {
                            _logger.Warn($"Maximum number of retries reached. Giving up.");
                            throw;
                        }
                        attemptNr++;
                        _logger.Warn($"Waiting for {EXCEPTION_WAIT_TIME_IN_SECONDS} seconds before retry number {attemptNr}.");
                        await _apiLimiter.RetryInSecondsAsync(EXCEPTION_WAIT_TIME_IN_SECONDS).ConfigureAwait(continueOnCapturedContext: false);
                        retryExecution = true;
                    }
                    if (!retryExecution)
                    {
                        throw;
                    }
                }
            } while (retryExecution);

            if (_logger.IsDebugEnabled)
            {
                _logger.Debug($"Async apiCall executed without exception.");
            }
            return result;
        }

    }
}

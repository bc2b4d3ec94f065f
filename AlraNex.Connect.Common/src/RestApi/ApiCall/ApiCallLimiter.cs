/*
 * Runs API calls one at a time through an async lock and a rate limiter that allows at most a
 * per-second and a per-minute number of calls, and retries calls that fail with HTTP 429.
 * ExecuteAsync takes the lock, enqueues the call on the current TimeLimiter and, on failure, reads
 * the status code and any Retry-After header from Flurl, IApiException or HttpRequestException
 * errors. InspectHttpExceptionAsync then either rethrows, or lowers the limits through the shared
 * IRateLimitSettings, rebuilds the limiter, waits and asks for another attempt. The wait happens
 * while the lock is held, so other callers queue behind the retry.
 */
using System.Net.Http.Headers;

using Flurl.Http;

using AlraNex.Connect.Common.Authentication.Contracts;
using AlraNex.Connect.Common.Settings;

using NLog;

using RateLimiter;

namespace AlraNex.Connect.Common.RestApi.ApiCall;

public abstract class ApiCallLimiter : IApiCallLimiter
{
    /// <summary>
    /// Fraction handed to IRateLimitSettings.ReduceLimit after each retried 429.
    /// </summary>
    protected const double REDUCE_LIMIT_PERCENT = 0.20;
    private const int DEFAULT_TIMEOUT_MINUTES = 5;
    /// <summary>
    /// Cap for a wait taken from a date-form Retry-After header; later or past dates fall back to
    /// the default wait.
    /// </summary>
    private const double MAX_RETRY_WAITTIME_SECONDS = 15;
    protected static readonly Logger _logger = LogManager.GetLogger("ExtendedApiLogger");

    private readonly int _defaultMaxPerMinute;
    private readonly int _defaultMaxPerSecond;
    /// <summary>
    /// Wait before a retry when no usable Retry-After header is found, and the fallback for
    /// out-of-range dates.
    /// </summary>
    private readonly int _exceptionWaitTimeInSeconds;

    /// <summary>
    /// Serializes ExecuteAsync, so only one call, including any retry wait, runs through the
    /// limiter at a time.
    /// </summary>
    private readonly Nito.AsyncEx.AsyncLock _executeLock;
    private readonly int _maxNumberOfAttempts;
    /// <summary>
    /// Replaced rather than changed each time ConfigureTimeLimiter runs, so the new constraints
    /// start with no recorded calls.
    /// </summary>
    private TimeLimiter _defaultConstraint;
    private int _maxPerMinute;
    private int _maxPerSecond;

    protected IRateLimitSettings _rateLimit;

    public ApiCallLimiter(
        IRateLimitSettings rateLimit,
        int defaultMaxPerSecond,
        int defaultMaxPerMinute,
        int maxNumberOfAttempts,
        int exceptionWaitTimeInSeconds)
    {
        // Defaults must be positive because ConfigureTimeLimiter falls back to them whenever the
        // settings hold zero or less.
        ArgumentOutOfRangeException.ThrowIfLessThanOrEqual<int>(defaultMaxPerSecond, 0);
        ArgumentOutOfRangeException.ThrowIfLessThanOrEqual<int>(defaultMaxPerMinute, 0);

        _maxNumberOfAttempts = maxNumberOfAttempts;
        _exceptionWaitTimeInSeconds = exceptionWaitTimeInSeconds;

        _executeLock = new Nito.AsyncEx.AsyncLock();
        _rateLimit = rateLimit;
        this._defaultMaxPerSecond = defaultMaxPerSecond;
        this._defaultMaxPerMinute = defaultMaxPerMinute;

        // Runs last because it reads _rateLimit and both defaults assigned above.
        ConfigureTimeLimiter();
    }

    public int MaxPerSecond => _maxPerSecond;

    public int MaxPerMinute => _maxPerMinute;

    public async Task<T> ExecuteAsync<T>(Func<Task<T>> apiCall, CancellationToken cancellationToken = default)
    {
        // Counts calls made so far; InspectHttpExceptionAsync compares it with
        // _maxNumberOfAttempts.
        var attemptNr = 1;
        var retryExecution = false;

        T result = default;

        do
        {
            using (await _executeLock.LockAsync(cancellationToken).ConfigureAwait(false))
            {
                try
                {
                    // A successful call returns at once and leaves the loop.
                    return await _defaultConstraint.Enqueue(apiCall, cancellationToken)
                        .ConfigureAwait(false);
                }
                catch (Exception exception) when (exception is not OperationCanceledException)
                {
                    // Cancellation passes through untouched; any other error can only be retried
                    // when a status code is found below.
                    int? statusCode = null;
                    var exceptionMessage = exception.Message;
                    // Default wait, replaced only when a Retry-After header parses.
                    var waitUntilTimeSpan = TimeSpan.FromSeconds(_exceptionWaitTimeInSeconds);

                    if (exception is FlurlHttpException flurlHttpException)
                    {
                        statusCode = flurlHttpException.StatusCode;
                        exceptionMessage = flurlHttpException.Message;

                        // Appends the transport error kind and root message so the log shows why
                        // the request itself failed.
                        if (flurlHttpException.InnerException is HttpRequestException internalHttpRequestException)
                        {
                            exceptionMessage += $" - {internalHttpRequestException.HttpRequestError}: {internalHttpRequestException.GetBaseException().Message}";
                            _logger.Error("HttpRequestException: " + exceptionMessage);
                        }

                        if (TryExtractWaitHeaderValue(flurlHttpException, out var flurlWaitUntilTimeSpan))
                        {
                            waitUntilTimeSpan = flurlWaitUntilTimeSpan;
                        }
                    }
                    else if (exception is IApiException apiException)
                    {
                        statusCode = apiException.ErrorCode;
                        if (TryExtractWaitHeaderValue(apiException, out var jamaWaitUntilTimeSpan))
                        {
                            waitUntilTimeSpan = jamaWaitUntilTimeSpan;
                        }
                    }
                    else if (exception is HttpRequestException httpRequestException)
                    {
                        // StatusCode is null when no response was received, which makes the error
                        // rethrown below.
                        statusCode = (int?)httpRequestException.StatusCode;
                        exceptionMessage = httpRequestException.Message;
                    }

                    // Errors without a status code, such as a Flurl failure with no response, are
                    // rethrown unchanged.
                    if (!statusCode.HasValue)
                    {
                        throw;
                    }

                    // apiCall.Method?.Name only feeds the log line written before a retry wait.
                    var status = await InspectHttpExceptionAsync(statusCode.Value, retryExecution, attemptNr, waitUntilTimeSpan, apiCall.Method?.Name);
                    if (status.rethrowException)
                    {
                        // Exhausted 429 retries surface as TooManyRequestException in place of the
                        // original error; other codes rethrow the original.
                        if (statusCode == 429)
                        {
                            throw new TooManyRequestException("Rate limit reached (Error code 429).");
                        }

                        throw;
                    }

                    // Carries the raised attempt count into the next pass, and retryExecution true
                    // keeps the loop going.
                    attemptNr = status.attemptNr;
                    retryExecution = status.retryExecution;
                }
            }
        } while (retryExecution && !cancellationToken.IsCancellationRequested);

        // Reached only when cancellation stops the retry loop, which is thrown as cancelled.
        cancellationToken.ThrowIfCancellationRequested();
        return result;
    }


    protected void ConfigureTimeLimiter()
    {
        // Zero or negative settings fall back to the defaults, e.g. RateLimitPerSecond 0 with
        // default 10 gives 10 calls per second.
        _maxPerSecond = _rateLimit.RateLimitPerSecond <= 0 ? _defaultMaxPerSecond : _rateLimit.RateLimitPerSecond;
        _maxPerMinute = _rateLimit.RateLimitPerMinute <= 0 ? _defaultMaxPerMinute : _rateLimit.RateLimitPerMinute;

        _logger.Info($"ApiCall Limiter - Call limit set to maximum {_maxPerSecond}/s and {_maxPerMinute}/min");

        var constraints = new List<IAwaitableConstraint>
        {
            new CountByIntervalAwaitableConstraint(this._maxPerSecond, TimeSpan.FromSeconds(1)),
            new CountByIntervalAwaitableConstraint(this._maxPerMinute, TimeSpan.FromMinutes(1))
        };

        // Writes the effective limits back to the shared settings, so they show the defaults when
        // those were used.
        _rateLimit.UpdateLimits(_maxPerSecond, _maxPerMinute);
        _defaultConstraint = TimeLimiter.Compose(constraints.ToArray());
    }

    protected async Task RetryInSecondsAsync(int statusCode, TimeSpan retryInTimeSpan, int attemptNr, string methodName)
    {
        // Zero or negative spans, e.g. a Retry-After of 0 or a zero default wait, skip the delay.
        if (retryInTimeSpan.TotalSeconds <= 0)
        {
            return;
        }

        var retryTime = DateTime.Now.Add(retryInTimeSpan);
        _logger.Warn($"Delay next request for {retryInTimeSpan} seconds - to {retryTime:HH:mm:ss.fff} (statusCode: {statusCode}, attempt: {attemptNr}, method: '{methodName}')");

        // No cancellation token is passed, so the delay runs to its end; cancellation is noticed
        // afterwards by the loop condition in ExecuteAsync.
        await Task.Delay(retryInTimeSpan).ConfigureAwait(false);
    }

    protected void ReduceRateLimits()
    {
        // Passes the fraction to the settings, then rebuilds the limiter from the limits they now
        // report, so the next attempt runs under them.
        _rateLimit.ReduceLimit(REDUCE_LIMIT_PERCENT);
        ConfigureTimeLimiter();
    }

    /// <summary>
    /// Returns whether to rethrow, whether to loop again, and the updated attempt count. Example
    /// with _maxNumberOfAttempts 3: the first 429 raises attemptNr from 1 to 2 and retries, the
    /// second raises it to 3 and retries, and the third finds 3 &gt;= 3 and rethrows, so the call
    /// runs three times.
    /// </summary>
    protected virtual async Task<(bool rethrowException, bool retryExecution, int attemptNr)> InspectHttpExceptionAsync(int statusCode, bool retryExecution, int attemptNr, TimeSpan retryInTimeSpan, string methodCalled)
    {
        if (statusCode == 429)
        {
            _logger.Warn("Http-Error 'Too Many Requests' (429) occured.");

            // check number of repetition
            if (attemptNr >= _maxNumberOfAttempts)
            {
                _logger.Warn("Maximum number of attempts reached. Giving up.");
                return (rethrowException: true, retryExecution, attemptNr);
            }
            else
            {
                attemptNr++;
                ReduceRateLimits();

                // start RETRY
                await RetryInSecondsAsync(statusCode, retryInTimeSpan, attemptNr, methodCalled).ConfigureAwait(false);
                retryExecution = true;
            }
        }

        // Non-429 codes reach here and are rethrown; a 429 reaches here only after the branch
        // above has set retryExecution.
        if (statusCode != 429 || !retryExecution)
        {
            return (rethrowException: true, retryExecution, attemptNr);
        }

        return (rethrowException: false, retryExecution, attemptNr);
    }

    private bool TryExtractWaitHeaderValue(FlurlHttpException flurlException, out TimeSpan waitUntilTimeSpan)
    {
        // Response is null when the request failed before any response arrived, and then no header
        // can be read.
        if (flurlException.Call.Response != null &&
            flurlException.Call.Response.Headers.TryGetFirst("Retry-After", out var retryHeaderValue))
        {
            return TryConvertHeaderValue(retryHeaderValue, out waitUntilTimeSpan);
        }

        // When false is returned the caller ignores this value and keeps its default wait.
        waitUntilTimeSpan = TimeSpan.MinValue;
        return false;
    }

    private bool TryExtractWaitHeaderValue(IApiException apiException, out TimeSpan waitUntilTimeSpan)
    {
        // Only the first Retry-After value is used.
        if (apiException.Headers.TryGetValue("Retry-After", out var retryHeaderValue) &&
            retryHeaderValue.Count > 0)
        {
            var retryHeaderFirstValue = retryHeaderValue.First();
            return TryConvertHeaderValue(retryHeaderFirstValue, out waitUntilTimeSpan);
        }

        waitUntilTimeSpan = TimeSpan.MinValue;
        return false;
    }

    private bool TryConvertHeaderValue(string retryHeaderValue, out TimeSpan waitUntilTimeSpan)
    {
        _logger.Info($"TryConvertHeaderValue() - parse 'Retry-After' header value: '{retryHeaderValue}'");

        // check if "RetryAfter" value is defined as seconds
        if (int.TryParse(retryHeaderValue, out var secondsResult))
        {
            // Seconds form, e.g. "30" gives 30 seconds; this form is not capped by
            // MAX_RETRY_WAITTIME_SECONDS.
            waitUntilTimeSpan = TimeSpan.FromSeconds(secondsResult);
            return true;
        }

        // if not, parse as time
        if (DateTime.TryParseExact(retryHeaderValue.Replace(" GMT", ""),
                "ddd, dd MMM yyyy HH:mm:ss",
                System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.AssumeUniversal,
                out var datetimeResult))
        {
            // The " GMT" suffix is removed so the exact format matches. AssumeUniversal without
            // AdjustToUniversal yields local time, so subtracting DateTime.Now compares like with
            // like. A date 10 seconds ahead waits 10 seconds; 60 seconds ahead exceeds the
            // 15-second cap and uses the default wait.
            waitUntilTimeSpan = datetimeResult - DateTime.Now;

            if (waitUntilTimeSpan.TotalSeconds < 0 || waitUntilTimeSpan.TotalSeconds > MAX_RETRY_WAITTIME_SECONDS)
            {
                _logger.Warn($"TryConvertHeaderValue({retryHeaderValue}) - parsed value {waitUntilTimeSpan.TotalSeconds:0.00}s out of bounds, set to {_exceptionWaitTimeInSeconds}s");
                waitUntilTimeSpan = TimeSpan.FromSeconds(_exceptionWaitTimeInSeconds);
            }

            return true;
        }

        // Neither form parsed, so the caller keeps its default wait.
        waitUntilTimeSpan = TimeSpan.MinValue;
        return false;
    }
}

/// <summary>
/// Thrown by ExecuteAsync when HTTP 429 persists after the allowed attempts.
/// </summary>
public class TooManyRequestException : Exception
{
    public TooManyRequestException(string message)
        : base(message)
    { }

    public TooManyRequestException(string message, Exception inner)
        : base(message, inner)
    { }
}

/*
 * Holds what the synchronous and asynchronous executors share: the limiter both run calls through,
 * the switch for retrying 401 responses, the retry limits and wait times, and the parsing of the
 * wait time the API sends with a 429 response.
 */
using Newtonsoft.Json.Linq;
using NLog;
using System;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi
{
    /// <summary>
    /// Abstract base class for ApiCall implementations.
    /// Processes Api responses and handles retrying on Api throttle errors.
    /// </summary>
    public abstract class ApiCallBase
    {
        protected static readonly new Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Read by both executors: when false, a 401 is rethrown at once instead of retried, while
        /// a 415 is retried either way.
        /// </summary>
        internal bool RetryOnException { get; set; } = true;

        protected const int EXCEPTION_WAIT_TIME_IN_SECONDS = 10;
        protected const int MAX_RETRIES_ON_EXCEPTION = 3;

        protected readonly ApiLimiter _apiLimiter;
        protected const int MAX_NUMBER_OF_ATTEMPTS = 10;


        public ApiCallBase(ApiLimiter apiLimiter)
        {
            _apiLimiter = apiLimiter;
        }

        /// <summary>
        /// Takes the text from the first '{' to the end as a JSON object and returns its
        /// retryAfterSecond value; for example, Error: {"retryAfterSecond":"7"} gives 7.
        /// </summary>
        public static int ReadWaitTimeFromErrorMessage(string apiExceptionErrorMessage)
        {
            _logger.Debug($"Parsing apiExceptionErrorMessage: '{apiExceptionErrorMessage}'");
            if (string.IsNullOrEmpty(apiExceptionErrorMessage))
            {
                _logger.Warn($"apiExceptionErrorMessage is empty, using WaitTime:{EXCEPTION_WAIT_TIME_IN_SECONDS}");
                return EXCEPTION_WAIT_TIME_IN_SECONDS;
            }
            try
            {
                // Find start of Json content
                int jsonStartPos = apiExceptionErrorMessage.IndexOf('{');
                if (jsonStartPos == -1)
                {
                    _logger.Warn($"Start of Json content not found, using WaitTime:{EXCEPTION_WAIT_TIME_IN_SECONDS}");
                    return EXCEPTION_WAIT_TIME_IN_SECONDS;
                }
                // Extract and parse Json
                string message = apiExceptionErrorMessage.Substring(jsonStartPos);
                JObject jsonObject = JObject.Parse(message);
                string waitTimeStr = jsonObject.Value<string>(key: "retryAfterSecond");
                // A missing key gives null and int.Parse throws, so that case, like bad JSON,
                // falls back to 10 seconds; zero or negative values pass through and make the
                // limiter skip the wait.
                return int.Parse(waitTimeStr);
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, $"Exception during parsing of Api throttling message, using WaitTime:{EXCEPTION_WAIT_TIME_IN_SECONDS}");
                return EXCEPTION_WAIT_TIME_IN_SECONDS;
            }
        }


    }
}

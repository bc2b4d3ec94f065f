namespace AlraNex.Connect.Common.RestApi.ApiCall;

/// <summary>
/// Paces API calls within the current limits and retries them when the server asks to slow down.
/// </summary>
public interface IApiCallLimiter
{
    int MaxPerSecond { get; }

    int MaxPerMinute { get; }

    Task<T> ExecuteAsync<T>(Func<Task<T>> apiCall, CancellationToken cancellationToken = default);
}

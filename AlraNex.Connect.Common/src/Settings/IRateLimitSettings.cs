namespace AlraNex.Connect.Common.Settings;

/// <summary>
/// Calls allowed per second and per minute; zero or less means the caller's default.
/// </summary>
public interface IRateLimitSettings
{
    int RateLimitPerSecond { get; }

    int RateLimitPerMinute { get; }

    void UpdateLimits(int perSecond, int perMinute);

    void ReduceLimit(double percentReduction);
}

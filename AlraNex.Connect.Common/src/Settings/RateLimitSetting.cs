/*
 * Holds per-second and per-minute request limits, which UpdateLimits clamps at zero, and can cut
 * both by a fraction.
 */
using System;
using System.Linq;

namespace AlraNex.Connect.Common.Settings;

public abstract class RateLimitSetting : IRateLimitSettings
{
    private readonly object _updateSettingLock = new();

    public RateLimitSetting()
    {
    }

    public RateLimitSetting(int limitPerSecond, int limitPerMinute)
    {
        UpdateLimits(limitPerSecond, limitPerMinute);
    }

    public int RateLimitPerSecond { get; set; }

    public int RateLimitPerMinute { get; set; }

    public void UpdateLimits(int perSecond, int perMinute)
    {
        RateLimitPerSecond = Math.Max(perSecond, 0);
        RateLimitPerMinute = Math.Max(perMinute, 0);
    }

    /// <summary>
    /// percentReduction is a fraction, rounded up and floored at 1: with 0.25, 10 per second drops
    /// by 3 to 7, and 1 per minute drops to 0, then back to 1. Only this method takes the lock.
    /// </summary>
    public void ReduceLimit(double percentReduction)
    {
        lock (_updateSettingLock)
        {
            var reducedPerSecond = RateLimitPerSecond;
            var reducedPerSecondAmount =
                (int)Math.Ceiling(reducedPerSecond * percentReduction);
            reducedPerSecond = Math.Max(1, reducedPerSecond - reducedPerSecondAmount);

            var reducedPerMinute = RateLimitPerMinute;
            var reducedPerMinuteAmount =
                (int)Math.Ceiling(reducedPerMinute * percentReduction);
            reducedPerMinute = Math.Max(1, reducedPerMinute - reducedPerMinuteAmount);

            UpdateLimits(reducedPerSecond, reducedPerMinute);
        }
    }
}

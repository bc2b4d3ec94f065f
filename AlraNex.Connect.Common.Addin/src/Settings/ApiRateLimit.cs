/*
 * Holds two integer API request limits, per second and per minute.
 */
namespace AlraNex.Connect.Common.Addin.Settings;

public class ApiRateLimit
{
    public int PerSecond { get; set; }

    public int PerMinute { get; set; }
}

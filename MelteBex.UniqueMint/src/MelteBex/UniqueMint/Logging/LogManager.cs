using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

namespace MelteBex.UniqueMint.Logging;

/// <summary>
/// The loggers of the library (Microsoft.Extensions.Logging); nothing is logged until a host sets <see cref="LoggerFactory"/>.
/// </summary>
public static class LogManager
{
    public static ILoggerFactory LoggerFactory { get; set; } = NullLoggerFactory.Instance;

    public static ILogger CreateLogger<T>() => LoggerFactory.CreateLogger<T>();
}

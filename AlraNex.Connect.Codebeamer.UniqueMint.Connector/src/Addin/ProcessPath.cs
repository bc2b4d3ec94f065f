namespace Polyfills;

/// <summary>
/// Polyfill's Environment.ProcessPath is the path of the process's main module, which under Mono is mono itself.
/// </summary>
static partial class Polyfill
{
    /// <summary>Sets what Environment.ProcessPath gives from now on.</summary>
    internal static void SetProcessPath(string path) => processPath = path;
}

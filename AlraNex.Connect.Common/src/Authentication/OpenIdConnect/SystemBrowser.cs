/*
 * Acts as the IBrowser for the authorization-code sign-in. It opens the start URL with the
 * operating system's default handler, then waits on a loopback HTTP listener for the redirect. The
 * port is fixed at construction, so callers can build the redirect URI from Port before calling
 * InvokeAsync.
 */
using Duende.IdentityModel.OidcClient.Browser;
using AlraNex.Connect.Common.Extensions;
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace AlraNex.Connect.Common.Authentication.OpenIdConnect;

/// <summary>
/// System Browser instance
/// </summary>
/// <seealso cref="Duende.IdentityModel.OidcClient.Browser.IBrowser" />
public class SystemBrowser : IBrowser
{
    /// <summary>
    /// The port
    /// </summary>
    public int Port { get; }

    /// <summary>
    /// Both values are handed unchanged to LoopbackHttpListener in InvokeAsync.
    /// </summary>
    private readonly string? _path;
    private readonly int? _timeoutInSeconds;

    /// <summary>
    /// Initializes a new instance of the <see cref="SystemBrowser"/> class.
    /// </summary>
    /// <param name="port">The port.</param>
    /// <param name="timeoutInSeconds">Timeout in seconds.</param>
    /// <param name="path">The path.</param>
    public SystemBrowser(int? port = null, int? timeoutInSeconds = null, string? path = null)
    {
        _path = path;
        _timeoutInSeconds = timeoutInSeconds;

        // With no port given, a free one is taken from the operating system.
        if (port == null)
        {
            Port = GetRandomUnusedPort();
        }
        else
        {
            Port = port.Value;
        }
    }

    private int GetRandomUnusedPort()
    {
        // Binding port 0 makes the operating system assign a free loopback port. The listener is
        // stopped straight away so LoopbackHttpListener can bind that number later.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <inheritdoc/>
    public async Task<BrowserResult> InvokeAsync(BrowserOptions options, CancellationToken cancellationToken = default)
    {
        // The listener is created before the browser opens, so the redirect cannot arrive before
        // something is listening. It is disposed when the method returns.
        using var listener = new LoopbackHttpListener(Port, _timeoutInSeconds, _path);
        OpenBrowser(options.StartUrl);

        try
        {
            // The callback wait is combined with cancellationToken through OrCancelledBy.
            var result = await listener.WaitForCallbackAsync().OrCancelledBy(cancellationToken);
            // An empty or whitespace callback counts as a failure, not a success.
            if (string.IsNullOrWhiteSpace(result))
            {
                return new BrowserResult
                {
                    ResultType = BrowserResultType.UnknownError,
                    Error = "Empty response."
                };
            }

            return new BrowserResult { Response = result, ResultType = BrowserResultType.Success };
        }
        catch (TaskCanceledException ex)
        {
            // A TaskCanceledException is reported as Timeout.
            return new BrowserResult
            {
                ResultType = BrowserResultType.Timeout,
                Error = ex.Message
            };
        }
        catch (Exception ex)
        {
            return new BrowserResult
            {
                ResultType = BrowserResultType.UnknownError,
                Error = ex.Message
            };
        }
    }

    /// <summary>
    /// Opens the browser.
    /// </summary>
    /// <param name="url">The url.</param>
    public static void OpenBrowser(string url)
    {
        // Windows opens the URL through shell execute, Linux uses xdg-open and macOS uses open. On
        // any other platform nothing is opened, and InvokeAsync just waits.
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { FileName = url, UseShellExecute = true });
        }
        else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
        {
            System.Diagnostics.Process.Start("xdg-open", url);
        }
        else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
        {
            System.Diagnostics.Process.Start("open", url);
        }
    }
}

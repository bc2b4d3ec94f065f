using System;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace AlraNex.Connect.Common.Authentication.OpenIdConnect;

/// <summary>
/// Listens on the loopback address for the browser's redirect after an OpenID Connect login and hands back the
/// callback's query (or form body), after answering the browser with a short page.
/// </summary>
public class LoopbackHttpListener : IDisposable
{
    private const int DEFAULT_TIMEOUT_IN_SECONDS = 300;
    private readonly HttpListener _listener = new HttpListener();
    private readonly TimeSpan _timeout;

    public LoopbackHttpListener(int port, int? timeoutInSeconds = null, string? path = null)
    {
        _timeout = TimeSpan.FromSeconds(timeoutInSeconds ?? DEFAULT_TIMEOUT_IN_SECONDS);
        var prefix = $"http://127.0.0.1:{port}/{(path ?? string.Empty).Trim('/')}";
        _listener.Prefixes.Add(prefix.EndsWith("/") ? prefix : prefix + "/");
        _listener.Start();
    }

    /// <summary>
    /// Waits for the first callback; a timeout ends in a TaskCanceledException.
    /// </summary>
    public async Task<string> WaitForCallbackAsync()
    {
        var contextTask = _listener.GetContextAsync();
        if (await Task.WhenAny(contextTask, Task.Delay(_timeout)).ConfigureAwait(false) != contextTask)
            throw new TaskCanceledException("No callback arrived within the timeout.");

        var context = await contextTask.ConfigureAwait(false);
        string result;
        if (context.Request.HttpMethod == "POST" && context.Request.HasEntityBody)
        {
            using var reader = new StreamReader(context.Request.InputStream, context.Request.ContentEncoding);
            result = await reader.ReadToEndAsync().ConfigureAwait(false);
        }
        else
        {
            result = context.Request.Url.Query;
        }

        var page = Encoding.UTF8.GetBytes("<html><body>Login complete. You can close this window.</body></html>");
        context.Response.ContentType = "text/html; charset=utf-8";
        context.Response.ContentLength64 = page.Length;
        await context.Response.OutputStream.WriteAsync(page, 0, page.Length).ConfigureAwait(false);
        context.Response.Close();
        return result;
    }

    public void Dispose()
    {
        _listener.Close();
    }
}

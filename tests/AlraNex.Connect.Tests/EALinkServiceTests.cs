using System.Diagnostics;
using System.Reflection;
using AlraNex.Connect.EALinkService;
using AlraNex.Connect.EALinkService.Contract;
using H.Formatters;
using H.Pipes;
using Xunit;

namespace AlraNex.Connect.Tests;

public class EALinkServiceTests
{
    /// <summary>
    /// The string array is wrapped in an object array so it arrives as the single params argument.
    /// </summary>
    private static string[] GetProtocolArguments(params string[] args) =>
        (string[])typeof(Program).GetMethod("GetProtocolArguments", BindingFlags.NonPublic | BindingFlags.Static)!.Invoke(null, [args]);

    [Fact]
    public void LinkIsDecodedIntoModelAndObjectGuid()
    {
        // Percent codes are decoded: %3D is '=', %3B ';', %20 a space, %2B '+' and %7B/%7D braces.
        // The segments before and after the last '/' become the connection string and the GUID.
        var parts = GetProtocolArguments("ea://Provider%3DMSDASQL%3BData%20Source%3DModel%2B---%2BServer/%7BA1B2-C3D4%7D");

        Assert.Equal(["Provider=MSDASQL;Data Source=Model+---+Server", "{A1B2-C3D4}"], parts);
        Assert.Empty(GetProtocolArguments());
    }

    [Fact]
    public async Task NoArgumentEndsAtOnce()
    {
        var run = Program.Main([]);

        // The test passes only if Main ends before the five-second delay.
        Assert.Same(run, await Task.WhenAny(run, Task.Delay(5000)));
    }

    [Fact]
    public async Task LinkServiceOpensItsPipeAndEndsWhenTheClientHandledTheLink()
    {
        var exe = Path.Combine(AppContext.BaseDirectory, "AlraNex.Connect.EALinkService.exe");
        var onMono = Type.GetType("Mono.Runtime") != null;
        var start = new ProcessStartInfo(onMono ? "mono" : exe, (onMono ? $"\"{exe}\" " : "") + "ea://Model.qeax/%7BA1B2%7D")
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        using var service = Process.Start(start)!;
        // Reading starts right away, so output is drained while the service runs and
        // ReadToEndAsync finishes once the process exits.
        var output = service.StandardOutput.ReadToEndAsync();

        await using var client = new PipeClient<PipeLinkData>(Constants.PIPENAME, new SystemTextJsonFormatter());
        // Each attempt waits up to one second and then pauses 250 ms. From attempt 20 on, the
        // exception is no longer caught and fails the test.
        for (var attempt = 0; !client.IsConnected; attempt++)
        {
            try
            {
                using var timeout = new CancellationTokenSource(1000);
                await client.ConnectAsync(timeout.Token);
            }
            catch (Exception) when (attempt < 20)
            {
                await Task.Delay(250);
            }
        }

        await client.WriteAsync(new PipeLinkData { ConnectionString = "Model.qeax", Handled = true });

        // The process is killed on timeout so the output read still completes and the assertion
        // can show the text.
        var ended = service.WaitForExit(15000);
        if (!ended)
            service.Kill();
        var text = await output;
        Assert.True(ended, "EALinkService did not end after the handled message: " + text);
        Assert.Contains("Opening: Model.qeax {A1B2}", text);
        Assert.Contains("Message received: Model.qeax", text);
        Assert.DoesNotContain("Cancellation requested", text);
    }
}

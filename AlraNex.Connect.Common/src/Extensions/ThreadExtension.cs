/*
 * Stops awaiting a task once a token cancels, but does not stop the task from running.
 */
using System.Threading;
using System.Threading.Tasks;

namespace AlraNex.Connect.Common.Extensions;

public static class ThreadExtension
{
    public static async Task<TResult> OrCancelledBy<TResult>(this Task<TResult> task, CancellationToken cancellationToken)
    {
        // The outer await picks whichever finishes first; the inner one rethrows the delay's
        // cancellation.
        return await await Task.WhenAny(task, WaitForCancel<TResult>(cancellationToken));
    }

    internal static async Task<TResult> WaitForCancel<TResult>(CancellationToken ct)
    {
        await Task.Delay(Timeout.Infinite, ct);
        return default!;
    }
}

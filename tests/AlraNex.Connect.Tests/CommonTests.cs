/*
 * Tests shared helpers: URL suffix handling, the string pool, per-key locks, operation results,
 * rate-limit reduction and the API call limiter's retries and pacing. The private types at the end
 * make the limiter testable: Limiter fixes default limits of 10 per second and 600 per minute and
 * a zero exception wait. TooMany is an API exception with code 429 and Retry-After 0, so retries
 * do not wait.
 */
using System.Net;
using AlraNex.Connect.Common.Authentication.Contracts;
using AlraNex.Connect.Common.Extensions;
using AlraNex.Connect.Common.Net;
using AlraNex.Connect.Common.RestApi.ApiCall;
using AlraNex.Connect.Common.Settings;
using AlraNex.Connect.Common.Threading;
using Xunit;

namespace AlraNex.Connect.Tests;

public class CommonTests
{
    [Fact]
    public void UrlEndsWithTheSegmentsOnce()
    {
        // The missing segments and a trailing slash are appended.
        Assert.Equal("https://cb.example/cb/api/v3/", "https://cb.example/cb".EnsureUrlEndsWith("api/v3"));
        // Segments already present in other casing are matched and kept as written.
        Assert.Equal("https://cb.example/cb/API/V3/", "https://cb.example/cb/API/V3".EnsureUrlEndsWith("api", "v3"));
        // Matching segments are removed; with false no trailing slash is left.
        Assert.Equal("https://cb.example/cb", "https://cb.example/cb/api/v3/".EnsureUrlNotEndsWith(false, "api", "v3"));
        // A URL that does not end with the segment is kept but gets a trailing slash.
        Assert.Equal("https://cb.example/cb/other/", "https://cb.example/cb/other".EnsureUrlNotEndsWith("api"));
    }

    [Fact]
    public void StringPoolSharesEqualStringsAndMapsNull()
    {
        // new string gives a separate instance each time, so Assert.Same proves that the pool
        // shares it, not that the literal was interned.
        var first = new string('x', 3).FromStringPool();

        Assert.Same(first, new string('x', 3).FromStringPool());
        Assert.Null(((string)null).FromStringPool());
        Assert.Equal(string.Empty, ((string)null).FromStringPool(nullResolvesToEmptyString: true));
    }

    [Fact]
    public async Task LockProviderExcludesPerKeyOnly()
    {
        var locks = new LockProvider<string>();

        using (locks.Wait("item-1"))
        {
            // While item-1 is held, a 50 ms wait on it fails, sync or async; item-2 is free.
            Assert.False(locks.Wait("item-1", 50));
            Assert.False(await locks.WaitAsync("item-1", 50));
            Assert.True(locks.Wait("item-2", 50));
            locks.Release("item-2");
        }

        // Disposing the handle released item-1, so it can be taken again.
        Assert.True(locks.Wait("item-1", 50));
        locks.Release("item-1");

        // Threads that load the same items take turns on each, and none waits on a semaphore that a release disposed.
        var inside = new int[2];
        // Four tasks run 5000 rounds each over two keys; a per-key counter above 1 would mean two
        // holders at once.
        await Task.WhenAll(Enumerable.Range(0, 4).Select(_ => Task.Run(() =>
        {
            for (var i = 0; i < 5000; i++)
            {
                using (locks.Wait($"item-{i % 2}"))
                {
                    Assert.Equal(1, Interlocked.Increment(ref inside[i % 2]));
                    Interlocked.Decrement(ref inside[i % 2]);
                }
            }
        })));
    }

    [Fact]
    public void OperationResultStatesAndCallerStack()
    {
        var notFound = OperationResult.Error("no such item", 404, "Read");
        // Wrapping keeps the inner state, status code and message and adds its own caller, so the
        // stack reads Import then Read.
        var wrapped = OperationResult.Error(notFound, "Import");
        var item = OperationResultItem<int>.Success(42, "Find");

        Assert.Equal(OperationResultState.NotFound, notFound.State);
        Assert.False(wrapped.IsSuccess);
        Assert.Equal(OperationResultState.NotFound, wrapped.State);
        Assert.Equal(HttpStatusCode.NotFound, wrapped.StatusCode);
        Assert.Equal("no such item", wrapped.ErrorMessage);
        Assert.Equal(["Import", "Read"], wrapped.GetCallerStack());
        Assert.Equal(OperationResultState.Error, OperationResult.Error("server down", 500).State);
        Assert.True(item.IsSuccess);
        Assert.Equal(42, item.Item);
        Assert.Equal(HttpStatusCode.OK, item.StatusCode);
    }

    [Fact]
    public void ReducedRateLimitsRoundTheCutUpAndKeepOne()
    {
        var limits = new RateLimits { RateLimitPerSecond = 10, RateLimitPerMinute = 1 };

        // 10 per second cut by 0.25 is 2.5, rounded up to 3, leaving 7; 1 per minute cannot drop
        // below 1.
        limits.ReduceLimit(0.25);

        Assert.Equal(7, limits.RateLimitPerSecond);
        Assert.Equal(1, limits.RateLimitPerMinute);
    }

    [Fact]
    public async Task ApiCallLimiterRetriesTooManyRequestsWithLowerLimitsThenGivesUp()
    {
        var limits = new RateLimits();
        var limiter = new Limiter(limits, maxNumberOfAttempts: 3);
        var calls = 0;

        // Two 429s and then success on the third call; after the two retries the per-second limit
        // is 6, in the limiter and in the settings object.
        var result = await limiter.ExecuteAsync(() => ++calls < 3 ? throw new TooMany() : Task.FromResult("ok"));

        Assert.Equal("ok", result);
        Assert.Equal(3, calls);
        Assert.Equal(6, limiter.MaxPerSecond);
        Assert.Equal(6, limits.RateLimitPerSecond);

        calls = 0;
        // With every attempt a 429, the limiter stops after the three allowed calls and throws
        // TooManyRequestException.
        await Assert.ThrowsAsync<TooManyRequestException>(() => limiter.ExecuteAsync<string>(() => { calls++; throw new TooMany(); }));
        Assert.Equal(3, calls);

        // Cancelled while the 429 waits for its retry: cancelled, not an empty result.
        using var cancellation = new CancellationTokenSource();
        await Assert.ThrowsAnyAsync<OperationCanceledException>(() => limiter.ExecuteAsync<string>(() => { cancellation.Cancel(); throw new TooMany(); }, cancellation.Token));
    }

    [Fact]
    public async Task ApiCallLimiterRethrowsOtherErrorsAtOnce()
    {
        var limiter = new Limiter(new RateLimits(), maxNumberOfAttempts: 3);
        var calls = 0;

        // A 500 and a non-API exception are each thrown after one call, so 2 calls in total.
        await Assert.ThrowsAsync<TooMany>(() => limiter.ExecuteAsync<string>(() => { calls++; throw new TooMany { ErrorCode = 500 }; }));
        await Assert.ThrowsAsync<InvalidOperationException>(() => limiter.ExecuteAsync<string>(() => { calls++; throw new InvalidOperationException(); }));
        Assert.Equal(2, calls);

        // After a retried 429, another error is thrown too, not retried.
        calls = 0;
        await Assert.ThrowsAsync<TooMany>(() => limiter.ExecuteAsync(() => ++calls switch { 1 => throw new TooMany(), 2 => throw new TooMany { ErrorCode = 500 }, _ => Task.FromResult("ok") }));
        Assert.Equal(2, calls);
    }

    [Fact]
    public async Task ApiCallLimiterPacesCallsPerSecond()
    {
        // At 2 per second the third call must wait, so the loop takes close to a second; the bound
        // allows 100 ms of timing slack.
        var limiter = new Limiter(new RateLimits { RateLimitPerSecond = 2 }, maxNumberOfAttempts: 1);
        var watch = System.Diagnostics.Stopwatch.StartNew();

        for (var i = 0; i < 3; i++)
            await limiter.ExecuteAsync(() => Task.FromResult(i));

        Assert.True(watch.ElapsedMilliseconds >= 900, $"3 calls at 2/s took {watch.ElapsedMilliseconds} ms");
    }

    private class RateLimits : RateLimitSetting
    {
    }

    private class Limiter(IRateLimitSettings limits, int maxNumberOfAttempts)
        : ApiCallLimiter(limits, defaultMaxPerSecond: 10, defaultMaxPerMinute: 600, maxNumberOfAttempts, exceptionWaitTimeInSeconds: 0)
    {
    }

    private class TooMany : Exception, IApiException
    {
        public int ErrorCode { get; set; } = 429;

        public object ErrorContent => null;

        /// <summary>
        /// A Retry-After of 0 lets the retries in these tests run without waiting.
        /// </summary>
        public IDictionary<string, IList<string>> Headers { get; } = new Dictionary<string, IList<string>> { ["Retry-After"] = ["0"] };

        public System.Net.Http.HttpRequestError HttpRequestError { get; set; }
    }
}

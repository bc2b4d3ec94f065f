/*
 * Pairs a SemaphoreSlim with a count of threads that wait on or hold it, so an owner such as
 * LockProvider can check HasWaiters before removing and disposing it. Each wait overload
 * increments the count first; a timed-out or cancelled wait undoes it, while a successful one
 * stays counted until Release decrements it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace AlraNex.Connect.Common.Threading;

public class LockSemaphore : IDisposable
{
    private readonly SemaphoreSlim _semaphore;
    /// <summary>
    /// Changed only through Interlocked, since waiters on different threads update it at once.
    /// </summary>
    private int _waiters;

    public LockSemaphore(int initialCount, int maxCount)
    {
        _semaphore = new SemaphoreSlim(initialCount, maxCount);
        _waiters = 0;
    }

    public void Wait()
    {
        Interlocked.Increment(ref _waiters);
        _semaphore.Wait();
    }

    /// <summary>
    /// With a 100 ms timeout that expires, the count rises, falls back and false returns; on
    /// success it stays raised for the holder.
    /// </summary>
    public bool Wait(int millisecondsTimeout)
    {
        Interlocked.Increment(ref _waiters);

        if (!_semaphore.Wait(millisecondsTimeout))
        {
            Interlocked.Decrement(ref _waiters);
            return false;
        }

        return true;
    }

    public void Wait(CancellationToken token)
    {
        Interlocked.Increment(ref _waiters);
        // On cancellation the increment is undone, so HasWaiters does not stay true for good.
        try
        {
            _semaphore.Wait(token);
        }
        catch (OperationCanceledException)
        {
            Interlocked.Decrement(ref _waiters);
            throw;
        }
    }

    /// <summary>
    /// A timeout and a cancellation both undo the increment, one by returning false, the other by
    /// rethrowing.
    /// </summary>
    public bool Wait(int millisecondsTimeout, CancellationToken token)
    {
        Interlocked.Increment(ref _waiters);

        bool acquired;
        try
        {
            acquired = _semaphore.Wait(millisecondsTimeout, token);
        }
        catch (OperationCanceledException)
        {
            Interlocked.Decrement(ref _waiters);
            throw;
        }

        if (!acquired)
        {
            Interlocked.Decrement(ref _waiters);
            return false;
        }

        return true;
    }

    /// <summary>
    /// There is no undo path here: once acquired, the count stays raised until Release.
    /// </summary>
    public async Task WaitAsync()
    {
        Interlocked.Increment(ref _waiters);
        await _semaphore.WaitAsync();
    }

    public async Task<bool> WaitAsync(int millisecondsTimeout)
    {
        Interlocked.Increment(ref _waiters);

        if (! await _semaphore.WaitAsync(millisecondsTimeout))
        {
            Interlocked.Decrement(ref _waiters);
            return false;
        }

        return true;
    }

    public async Task WaitAsync(CancellationToken token)
    {
        Interlocked.Increment(ref _waiters);
        try
        {
            await _semaphore.WaitAsync(token);
        }
        catch (OperationCanceledException)
        {
            Interlocked.Decrement(ref _waiters);
            throw;
        }
    }

    public async Task<bool> WaitAsync(int millisecondsTimeout, CancellationToken token)
    {
        Interlocked.Increment(ref _waiters);

        bool acquired;
        try
        {
            acquired = await _semaphore.WaitAsync(millisecondsTimeout, token);
        }
        catch (OperationCanceledException)
        {
            Interlocked.Decrement(ref _waiters);
            throw;
        }

        if (!acquired)
        {
            Interlocked.Decrement(ref _waiters);
            return false;
        }

        return true;
    }

    /// <summary>
    /// With maxCount 1, as LockProvider uses, releasing a semaphore that is not held throws
    /// SemaphoreFullException before the count changes.
    /// </summary>
    public void Release()
    {
        _ = _semaphore.Release();

        Interlocked.Decrement(ref _waiters);
    }

    /// <summary>
    /// Counts a thread that took this semaphore from a lock provider and has not started to wait
    /// yet, so that the provider does not remove and dispose it in the meantime.
    /// </summary>
    public void AddWaiter() => Interlocked.Increment(ref _waiters);

    public void RemoveWaiter() => Interlocked.Decrement(ref _waiters);

    public void Dispose()
    {
        _semaphore?.Dispose();
    }

    /// <summary>
    /// One holder plus two waiting threads gives a count of 3; the flag turns false only after all
    /// of them release or give up.
    /// </summary>
    public bool HasWaiters => _waiters > 0;
}

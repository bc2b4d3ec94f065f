using System;
using System.Threading;
using System.Threading.Tasks;

namespace AlraNex.Connect.Common.Threading;

/// <summary>
/// One semaphore per key, created on first use and removed once nothing waits on it, so the
/// dictionary only holds keys that are locked or contended.
/// </summary>
public class LockProvider<T> where T : IEquatable<T>
{
    // This dictionary is thread-safe for retrieving the lock semaphores, but the SemaphoreSlim itself is not.
    // So we need to do our own locking when acquiring or releasing the semaphore to ensure thread safety.
    // Locking on the identifier itself means that different identifiers won't ever block one another,
    // so that basically equals finer grained locking and better performance.
    private readonly LazyConcurrentDictionary<T, LockSemaphore> _lockDictionary = new();

    public LockProviderScope Wait(T idToLock)
    {
        // A new LockSemaphore is allocated on every call; if the key already exists, that new one
        // is never used or disposed.
        LockSemaphore semaphore = _lockDictionary.GetOrAdd(idToLock, new LockSemaphore(1, 1));
        semaphore.Wait();

        // The scope releases by key, not by semaphore, so disposing it after the entry was
        // replaced releases whichever semaphore is stored then.
        return new LockProviderScope(this, idToLock);
    }

    /// <summary>
    /// Returns false on timeout with no scope; on true the caller must call Release for the same
    /// key.
    /// </summary>
    public bool Wait(T idToLock, int millisecondsTimeout)
    {
        LockSemaphore semaphore = _lockDictionary.GetOrAdd(idToLock, new LockSemaphore(1, 1));
        bool success = semaphore.Wait(millisecondsTimeout);

        if (!success)
        {
            // A returning false here means that we waited for our timeout and still could not aqquire the lock
            // As we want to reasonably clean up our lock dictionary and might have been the last lock referencing the semaphore, we will see if we can do that here
            if (!semaphore.HasWaiters)
            {
                // Failsafe, we only want to remove our semaphore from the lock dictionary, nothing else
                if (_lockDictionary.TryRemove(idToLock, out semaphore ))
                {
                    // The semaphore is disposed while another thread that fetched it from the
                    // dictionary may still be about to wait on it.
                    semaphore?.Dispose();
                }
            }
        }

        return success;
    }
    /// <summary>
    /// OperationCanceledException from the token propagates before the cleanup below runs, leaving
    /// the waiter count incremented.
    /// </summary>
    public bool Wait(T idToLock, int millisecondsTimeout, CancellationToken token)
    {
        LockSemaphore semaphore = _lockDictionary.GetOrAdd(idToLock, new LockSemaphore(1, 1));
        bool success = semaphore.Wait(millisecondsTimeout, token);

        if (!success)
        {
            // A returning false here means that we waited for our timeout and still could not aqquire the lock
            // As we want to reasonably clean up our lock dictionary and might have been the last lock referencing the semaphore, we will see if we can do that here
            if (!semaphore.HasWaiters)
            {
                // Failsafe, we only want to remove our semaphore from the lock dictionary, nothing else
                if (_lockDictionary.TryRemove(idToLock, out semaphore))
                {
                    semaphore?.Dispose();
                }
            }
        }

        return success;
    }

    public async Task<LockProviderScope> WaitAsync(T idToLock, CancellationToken token = default)
    {
        LockSemaphore semaphore = _lockDictionary.GetOrAdd(idToLock, new LockSemaphore(1, 1));
        // If the token cancels, the exception escapes and the waiter count in LockSemaphore stays
        // incremented, so this entry is never removed.
        await semaphore.WaitAsync(token);

        return new LockProviderScope(this, idToLock);
    }
    public async Task<bool> WaitAsync(T idToLock, int millisecondsTimeout)
    {
        LockSemaphore semaphore = _lockDictionary.GetOrAdd(idToLock, new LockSemaphore(1, 1));
        bool success = await semaphore.WaitAsync(millisecondsTimeout);

        if (!success)
        {
            // A returning false here means that we waited for our timeout and still could not aqquire the lock
            // As we want to reasonably clean up our lock dictionary and might have been the last lock referencing the semaphore, we will see if we can do that here
            if (!semaphore.HasWaiters)
            {
                // Failsafe, we only want to remove our semaphore from the lock dictionary, nothing else
                if (_lockDictionary.TryRemove(idToLock, out semaphore))
                {
                    semaphore?.Dispose();
                }
            }
        }

        return success;
    }
    public async Task<bool> WaitAsync(T idToLock, int millisecondsTimeout, CancellationToken token)
    {
        LockSemaphore semaphore = _lockDictionary.GetOrAdd(idToLock, new LockSemaphore(1, 1));
        bool success = await semaphore.WaitAsync(millisecondsTimeout, token);

        if (!success)
        {
            // A returning false here means that we waited for our timeout and still could not aqquire the lock
            // As we want to reasonably clean up our lock dictionary and might have been the last lock referencing the semaphore, we will see if we can do that here
            if (!semaphore.HasWaiters)
            {
                // Failsafe, we only want to remove our semaphore from the lock dictionary, nothing else
                if (_lockDictionary.TryRemove(idToLock, out semaphore))
                {
                    semaphore?.Dispose();
                }
            }
        }

        return success;
    }

    /// <summary>
    /// Does nothing when no entry exists for the key, so releasing an unlocked key is silent.
    /// </summary>
    public void Release(T idToUnlock)
    {
        if (_lockDictionary.TryGetValue(idToUnlock, out LockSemaphore? semaphore) && semaphore != null)
        {
            // Release comes before the waiter check, so the count includes threads still blocked
            // on this semaphore; the entry is dropped only when none remain.
            semaphore.Release();

            // See if there are no more threads waiting
            if (!semaphore.HasWaiters)
            {
                // Failsafe, we only want to remove our semaphore from the lock dictionary and nothing else
                if (_lockDictionary.TryRemove(idToUnlock, out semaphore))
                {
                    semaphore?.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Meant for a using block; a default instance has a null provider and throws on Dispose.
    /// </summary>
    public readonly struct LockProviderScope : IDisposable
    {
        private readonly LockProvider<T> _provider;
        private readonly T _idToLock;

        public LockProviderScope(LockProvider<T> provider, T idToLock)
        {
            _provider = provider;
            _idToLock = idToLock;
        }

        public void Dispose()
        {
            _provider.Release(_idToLock);
        }
    }
}

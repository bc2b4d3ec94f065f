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
    private readonly object _dictionaryLock = new();

    /// <summary>
    /// Takes the key's semaphore and counts this thread as its waiter in one step under the lock
    /// that the removals take too, so no other thread removes and disposes it before the wait;
    /// a removal takes only the semaphore that is still stored for the key. The caller undoes
    /// the count with RemoveWaiter once its wait has ended.
    /// </summary>
    private LockSemaphore TakeSemaphore(T idToLock)
    {
        lock (_dictionaryLock)
        {
            // A new LockSemaphore is allocated on every call; if the key already exists, that new
            // one is never used or disposed.
            LockSemaphore semaphore = _lockDictionary.GetOrAdd(idToLock, new LockSemaphore(1, 1));
            semaphore.AddWaiter();
            return semaphore;
        }
    }

    public LockProviderScope Wait(T idToLock)
    {
        LockSemaphore semaphore = TakeSemaphore(idToLock);
        semaphore.Wait();
        semaphore.RemoveWaiter();

        // The scope releases by key, not by semaphore; the entry is not replaced while it is
        // held, since a held semaphore has waiters.
        return new LockProviderScope(this, idToLock);
    }

    /// <summary>
    /// Returns false on timeout with no scope; on true the caller must call Release for the same
    /// key.
    /// </summary>
    public bool Wait(T idToLock, int millisecondsTimeout)
    {
        LockSemaphore semaphore = TakeSemaphore(idToLock);
        bool success = semaphore.Wait(millisecondsTimeout);
        semaphore.RemoveWaiter();

        if (!success)
        {
            // A returning false here means that we waited for our timeout and still could not aqquire the lock
            // As we want to reasonably clean up our lock dictionary and might have been the last lock referencing the semaphore, we will see if we can do that here
            lock (_dictionaryLock)
            {
                if (!semaphore.HasWaiters && _lockDictionary.TryGetValue(idToLock, out var stored) && stored == semaphore)
                {
                    // Failsafe, we only want to remove our semaphore from the lock dictionary, nothing else
                    if (_lockDictionary.TryRemove(idToLock, out semaphore ))
                    {
                        semaphore?.Dispose();
                    }
                }
            }
        }

        return success;
    }
    /// <summary>
    /// OperationCanceledException from the token propagates before the cleanup below runs; the
    /// waiter counts are undone, but the entry stays until the key's next release.
    /// </summary>
    public bool Wait(T idToLock, int millisecondsTimeout, CancellationToken token)
    {
        LockSemaphore semaphore = TakeSemaphore(idToLock);
        bool success;
        try
        {
            success = semaphore.Wait(millisecondsTimeout, token);
        }
        finally
        {
            semaphore.RemoveWaiter();
        }

        if (!success)
        {
            // A returning false here means that we waited for our timeout and still could not aqquire the lock
            // As we want to reasonably clean up our lock dictionary and might have been the last lock referencing the semaphore, we will see if we can do that here
            lock (_dictionaryLock)
            {
                if (!semaphore.HasWaiters && _lockDictionary.TryGetValue(idToLock, out var stored) && stored == semaphore)
                {
                    // Failsafe, we only want to remove our semaphore from the lock dictionary, nothing else
                    if (_lockDictionary.TryRemove(idToLock, out semaphore))
                    {
                        semaphore?.Dispose();
                    }
                }
            }
        }

        return success;
    }

    public async Task<LockProviderScope> WaitAsync(T idToLock, CancellationToken token = default)
    {
        LockSemaphore semaphore = TakeSemaphore(idToLock);
        // If the token cancels, the exception escapes with the waiter counts undone; the entry
        // stays until the key's next release.
        try
        {
            await semaphore.WaitAsync(token);
        }
        finally
        {
            semaphore.RemoveWaiter();
        }

        return new LockProviderScope(this, idToLock);
    }
    public async Task<bool> WaitAsync(T idToLock, int millisecondsTimeout)
    {
        LockSemaphore semaphore = TakeSemaphore(idToLock);
        bool success = await semaphore.WaitAsync(millisecondsTimeout);
        semaphore.RemoveWaiter();

        if (!success)
        {
            // A returning false here means that we waited for our timeout and still could not aqquire the lock
            // As we want to reasonably clean up our lock dictionary and might have been the last lock referencing the semaphore, we will see if we can do that here
            lock (_dictionaryLock)
            {
                if (!semaphore.HasWaiters && _lockDictionary.TryGetValue(idToLock, out var stored) && stored == semaphore)
                {
                    // Failsafe, we only want to remove our semaphore from the lock dictionary, nothing else
                    if (_lockDictionary.TryRemove(idToLock, out semaphore))
                    {
                        semaphore?.Dispose();
                    }
                }
            }
        }

        return success;
    }
    public async Task<bool> WaitAsync(T idToLock, int millisecondsTimeout, CancellationToken token)
    {
        LockSemaphore semaphore = TakeSemaphore(idToLock);
        bool success;
        try
        {
            success = await semaphore.WaitAsync(millisecondsTimeout, token);
        }
        finally
        {
            semaphore.RemoveWaiter();
        }

        if (!success)
        {
            // A returning false here means that we waited for our timeout and still could not aqquire the lock
            // As we want to reasonably clean up our lock dictionary and might have been the last lock referencing the semaphore, we will see if we can do that here
            lock (_dictionaryLock)
            {
                if (!semaphore.HasWaiters && _lockDictionary.TryGetValue(idToLock, out var stored) && stored == semaphore)
                {
                    // Failsafe, we only want to remove our semaphore from the lock dictionary, nothing else
                    if (_lockDictionary.TryRemove(idToLock, out semaphore))
                    {
                        semaphore?.Dispose();
                    }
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
            lock (_dictionaryLock)
            {
                if (!semaphore.HasWaiters && _lockDictionary.TryGetValue(idToUnlock, out var stored) && stored == semaphore)
                {
                    // Failsafe, we only want to remove our semaphore from the lock dictionary and nothing else
                    if (_lockDictionary.TryRemove(idToUnlock, out semaphore))
                    {
                        semaphore?.Dispose();
                    }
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

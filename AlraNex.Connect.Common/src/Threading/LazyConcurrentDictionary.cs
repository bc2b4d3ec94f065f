/*
 * Keeps each value behind a Lazy in ExecutionAndPublication mode, so threads racing in GetOrAdd
 * for one key get one shared value; extra Lazy wrappers that ConcurrentDictionary may create are
 * discarded unread.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace AlraNex.Connect.Common.Threading;

public class LazyConcurrentDictionary<TKey, TValue>
{
    private readonly ConcurrentDictionary<TKey, Lazy<TValue>> _concurrentDictionary;

    public LazyConcurrentDictionary()
    {
        _concurrentDictionary = new ConcurrentDictionary<TKey, Lazy<TValue>>();
    }

    /// <summary>
    /// The caller builds the value before this call, and it is ignored if the key already exists.
    /// </summary>
    public TValue GetOrAdd(TKey key, TValue value)
    {
        return _concurrentDictionary
            .GetOrAdd(key, _ => new Lazy<TValue>(() => value, LazyThreadSafetyMode.ExecutionAndPublication)).Value;
    }

    public TValue GetOrAdd(TKey key, Func<TKey, TValue> valueFactory)
    {
        return _concurrentDictionary.GetOrAdd(key,
            k => new Lazy<TValue>(() => valueFactory.Invoke(k), LazyThreadSafetyMode.ExecutionAndPublication)).Value;
    }

    /// <summary>
    /// Reading the value runs the factory, or waits for it, if no one has yet.
    /// </summary>
    public bool TryGetValue(TKey key, out TValue value)
    {
        if (_concurrentDictionary.TryGetValue(key, out Lazy<TValue>? lazyValue))
        {
            value = lazyValue.Value;
            return true;
        }

        value = default!;
        return false;
    }

    public bool TryRemove(TKey key, out TValue value)
    {
        if (_concurrentDictionary.TryRemove(key, out Lazy<TValue>? lazyValue))
        {
            value = lazyValue.Value;
            return true;
        }

        value = default!;
        return false;
    }
}

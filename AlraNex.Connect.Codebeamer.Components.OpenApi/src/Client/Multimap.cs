/*
 * Maps each key to a list of values behind the IDictionary interface, keeping all storage in one
 * private Dictionary. Adding a list appends to the key's existing list or stores a copy of it as a
 * new entry, so one key never has two entries. The enumerator, the indexer and Values hand out the
 * stored lists themselves, so changes made through them change the map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace AlraNex.Connect.Codebeamer.Components.OpenApi.Client
{
    /// <summary>
    /// A dictionary in which one key has many associated values.
    /// </summary>
    /// <typeparam name="TKey">The type of the key</typeparam>
    /// <typeparam name="TValue">The type of the value associated with the key.</typeparam>
    public class Multimap<TKey, TValue> : IDictionary<TKey, IList<TValue>>
    {
        private readonly Dictionary<TKey, IList<TValue>> _dictionary;

        public Multimap() => _dictionary = new Dictionary<TKey, IList<TValue>>();

        /// <summary>
        /// The comparer decides which keys share a list; ApiClient passes OrdinalIgnoreCase so
        /// "content-type" and "Content-Type" land under one key.
        /// </summary>
        public Multimap(IEqualityComparer<TKey> comparer) => _dictionary = new Dictionary<TKey, IList<TValue>>(comparer);

        public IEnumerator<KeyValuePair<TKey, IList<TValue>>> GetEnumerator() => _dictionary.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => _dictionary.GetEnumerator();

        public void Add(KeyValuePair<TKey, IList<TValue>> item) => Add(item.Key, item.Value);

        /// <summary>
        /// Add all values of another multimap, appending to the lists of keys already present.
        /// </summary>
        public void Add(Multimap<TKey, TValue> multimap)
        {
            // Merges key by key: a key already present gets the other map's values appended, and a
            // new key gets a copy of its list.
            foreach (var item in multimap)
                Add(item.Key, item.Value);
        }

        public void Clear() => _dictionary.Clear();

        /// <summary>
        /// Matches only when the stored list is the same list object as the item's value; equal
        /// contents in a different list give false.
        /// </summary>
        public bool Contains(KeyValuePair<TKey, IList<TValue>> item) => _dictionary.TryGetValue(item.Key, out var list) && list == item.Value;

        public void CopyTo(KeyValuePair<TKey, IList<TValue>>[] array, int arrayIndex) => ((ICollection<KeyValuePair<TKey, IList<TValue>>>)_dictionary).CopyTo(array, arrayIndex);

        /// <summary>
        /// Removes the whole entry of the item's key; the item's value list is not compared.
        /// </summary>
        public bool Remove(KeyValuePair<TKey, IList<TValue>> item) => _dictionary.Remove(item.Key);

        public int Count => _dictionary.Count;

        public bool IsReadOnly => false;

        public void Add(TKey key, IList<TValue> value)
        {
            // A null or empty list adds nothing, not even the key, so no key is ever stored with
            // an empty list by this method.
            if (value == null || value.Count == 0) return;
            if (_dictionary.TryGetValue(key, out var list))
            {
                foreach (var v in value) list.Add(v);
            }
            else
            {
                // Copies the incoming list, so later changes to the caller's list do not reach the
                // map.
                _dictionary.Add(key, new List<TValue>(value));
            }
        }

        public bool ContainsKey(TKey key) => _dictionary.ContainsKey(key);

        public bool Remove(TKey key) => _dictionary.Remove(key);

        public bool TryGetValue(TKey key, out IList<TValue> value) => _dictionary.TryGetValue(key, out value);

        public IList<TValue> this[TKey key]
        {
            get => _dictionary[key];
            // Stores the given list itself, replacing any earlier list, and skips the null and
            // empty checks that Add makes.
            set => _dictionary[key] = value;
        }

        public ICollection<TKey> Keys => _dictionary.Keys;

        public ICollection<IList<TValue>> Values => _dictionary.Values;

        /// <summary>
        /// Add one value under the key.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            // A missing key gets a new one-element list; a present key gets the value appended
            // after its earlier values.
            if (_dictionary.TryGetValue(key, out var list))
                list.Add(value);
            else
                _dictionary.Add(key, new List<TValue> { value });
        }
    }
}

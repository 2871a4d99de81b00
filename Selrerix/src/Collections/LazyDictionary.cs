/*
 * Caches values fetched on demand. `TryGetValue` and the indexer getter check stored entries
 * first, then ask the provider, and store whatever it supplies so later lookups skip it. Every
 * other member sees only entries already fetched or added. `Keys`, `Count`, `ContainsKey` and
 * enumeration therefore ignore values that were never requested.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Selrerix.Collections
{
    public class LazyDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        private readonly ValueProviderDelegate _valueProvider;
        private readonly IDictionary<TKey, TValue> _dict = new Dictionary<TKey, TValue>();

        /// <summary>
        /// Returning false means the key has no value; nothing is stored in that case.
        /// </summary>
        public delegate bool ValueProviderDelegate(TKey key, out TValue value);

        public LazyDictionary(ValueProviderDelegate valueProvider)
        {
            _valueProvider = valueProvider;
        }

        /// <summary>
        /// The wrapped function always reports success, so with this constructor every lookup
        /// stores a value.
        /// </summary>
        public LazyDictionary(Func<TKey, TValue> valueProvider)
        {
            _valueProvider = (TKey key, out TValue value) =>
            {
                value = valueProvider(key);
                return true;
            };
        }

        public TValue this[TKey key]
        {
            get
            {
                TValue value;
                // When the provider declines, falls through to `_dict[key]`, which throws
                // `KeyNotFoundException` for that key.
                if (TryGetValue(key, out value))
                    return value;

                return _dict[key];
            }
            set
            {
                _dict[key] = value;
            }
        }

        /// <summary>
        /// Example: the first lookup of "x" misses `_dict`; the provider gives 5, which is stored.
        /// The second lookup returns 5 from `_dict` without calling the provider again.
        /// </summary>
        public bool TryGetValue(TKey key, out TValue value)
        {
            if (_dict.TryGetValue(key, out value))
                return true;

            if (_valueProvider(key, out value))
            {
                // The key was just confirmed absent, so `Add` does not hit a duplicate here.
                Add(key, value);
                return true;
            }

            return false;
        }

        public ICollection<TKey> Keys
        {
            get { return _dict.Keys; }
        }

        public ICollection<TValue> Values
        {
            get { return _dict.Values; }
        }

        public int Count
        {
            get { return _dict.Count; }
        }

        public bool IsReadOnly
        {
            get { return _dict.IsReadOnly; }
        }

        public void Add(TKey key, TValue value)
        {
            _dict.Add(key, value);
        }

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            _dict.Add(item);
        }

        public void Clear()
        {
            _dict.Clear();
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return _dict.Contains(item);
        }

        public bool ContainsKey(TKey key)
        {
            // Does not consult the provider, so a key that would be fetched on demand still
            // reports false until it has been read.
            return _dict.ContainsKey(key);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            _dict.CopyTo(array, arrayIndex);
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return _dict.GetEnumerator();
        }

        public bool Remove(TKey key)
        {
            return _dict.Remove(key);
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            return _dict.Remove(item);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _dict.GetEnumerator();
        }
    }
}

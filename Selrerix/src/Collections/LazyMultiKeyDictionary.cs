/*
 * Two-key version of a cache filled on demand, over a `MultiKeyDictionary`. `TryGetValue` and the
 * indexer getter check stored pairs first, then ask the provider, and store its result under
 * (key1, key2). `Values`, `Count`, `ContainsKey`, `Contains` and enumeration reflect only pairs
 * already fetched or added. The triple-based members pass straight to the inner dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Selrerix.Collections
{
    public class LazyMultiKeyDictionary<TKey1, TKey2, TValue> : IMultiKeyDictionary<TKey1, TKey2, TValue> 
    {
        private readonly ValueProviderDelegate _valueProvider;
        private readonly IMultiKeyDictionary<TKey1, TKey2, TValue> _dict = new MultiKeyDictionary<TKey1, TKey2, TValue>();

        /// <summary>
        /// Returning false means the key pair has no value; nothing is stored then.
        /// </summary>
        public delegate bool ValueProviderDelegate(TKey1 key1, TKey2 key2, out TValue value);

        public LazyMultiKeyDictionary(ValueProviderDelegate valueProvider)
        {
            _valueProvider = valueProvider;
        }

        public LazyMultiKeyDictionary(Func<TKey1, TKey2, TValue> valueProvider)
        {
            // The wrapped function always succeeds, so every lookup made with this constructor
            // stores its result.
            _valueProvider = (TKey1 key1, TKey2 key2, out TValue value) =>
                {
                    value = valueProvider(key1, key2);
                    return true;
                };
        }

        public TValue this[TKey1 key1, TKey2 key2]
        {
            get
            {
                TValue value;
                // A declined pair falls through to `_dict[key1, key2]`, which throws for the
                // missing pair.
                if (TryGetValue(key1, key2, out value))
                    return value;

                return _dict[key1, key2];
            }
            set
            {
                _dict[key1, key2] = value;
            }
        }

        /// <summary>
        /// Example: the first lookup of (1, "a") calls the provider and stores its value. A repeat
        /// returns the stored value without calling the provider.
        /// </summary>
        public bool TryGetValue(TKey1 key1, TKey2 key2, out TValue value)
        {
            if (_dict.TryGetValue(key1, key2, out value))
                return true;

            if (_valueProvider(key1, key2, out value))
            {
                Add(key1, key2, value);
                return true;
            }

            return false;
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

        public void Add(TKey1 key1, TKey2 key2, TValue value)
        {
            _dict.Add(key1, key2, value);
        }

        public bool Remove(TKey1 key1, TKey2 key2)
        {
            return _dict.Remove(key1, key2);
        }

        public bool ContainsKey(TKey1 key1, TKey2 key2)
        {
            // Checks stored pairs only and never triggers the provider.
            return _dict.ContainsKey(key1, key2);
        }

        public void Clear()
        {
            _dict.Clear();
        }

        /// <summary>
        /// Goes through `Add(key1, key2, value)`, so a pair already stored causes the same
        /// duplicate-key failure.
        /// </summary>
        public void Add(Tuple<TKey1, TKey2, TValue> item)
        {
            Add(item.Item1, item.Item2, item.Item3);
        }

        public bool Remove(Tuple<TKey1, TKey2, TValue> item)
        {
            return _dict.Remove(item);
        }

        public bool Contains(Tuple<TKey1, TKey2, TValue> item)
        {
            return _dict.Contains(item);
        }

        public void CopyTo(Tuple<TKey1, TKey2, TValue>[] array, int arrayIndex)
        {
            _dict.CopyTo(array, arrayIndex);
        }

        public IEnumerator<Tuple<TKey1, TKey2, TValue>> GetEnumerator()
        {
            return _dict.GetEnumerator();
        }


        IEnumerator IEnumerable.GetEnumerator()
        {
            return _dict.GetEnumerator();
        }
    }
}

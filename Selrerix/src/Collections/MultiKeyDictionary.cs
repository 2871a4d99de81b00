/*
 * Stores values under a pair of keys by wrapping the pair in a `Tuple` used as the key of one
 * inner `Dictionary`. `Tuple` compares its items structurally, so calls with equal key1 and key2
 * reach the same entry. Entries leave the class as (key1, key2, value) triples built on the fly.
 * The triple-based `Remove` and `Contains` match the value as well as both keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Selrerix.ExternalTypeExtensions;

namespace Selrerix.Collections
{
    public class MultiKeyDictionary<TKey1, TKey2, TValue> : IMultiKeyDictionary<TKey1, TKey2, TValue>
    {
        private readonly IDictionary<Tuple<TKey1, TKey2>, TValue> _dict = new Dictionary<Tuple<TKey1, TKey2>, TValue>();

        public ICollection<TValue> Values
        {
            get { return _dict.Values; }
        }

        public ICollection<TKey1> Keys1
        {
            // Builds a new list on each call, one item per entry, so keys repeat. For example,
            // pairs (a,1) and (a,2) give [a, a]. Editing the list does not change the dictionary.
            get { return _dict.Keys.Select(k => k.Item1).ToList(); }
        }

        public ICollection<TKey2> Keys2
        {
            get { return _dict.Keys.Select(k => k.Item2).ToList(); }
        }

        public int Count
        {
            get { return _dict.Count; }
        }

        public bool IsReadOnly
        {
            get { return _dict.IsReadOnly; }
        }

        public TValue this[TKey1 key1, TKey2 key2]
        {
            get { return _dict[Tuple.Create(key1, key2)]; }
            // Adds the pair if absent or replaces its value; unlike `Add`, it never fails on an
            // existing pair.
            set { _dict[Tuple.Create(key1, key2)] = value; }
        }

        public void Add(TKey1 key1, TKey2 key2, TValue value)
        {
            // An existing pair makes `Dictionary.Add` throw `ArgumentException`.
            _dict.Add(Tuple.Create(key1, key2), value);
        }

        public bool Remove(TKey1 key1, TKey2 key2)
        {
            return _dict.Remove(Tuple.Create(key1, key2));
        }

        public bool TryGetValue(TKey1 key1, TKey2 key2, out TValue value)
        {
            return _dict.TryGetValue(Tuple.Create(key1, key2), out value);
        }

        public bool ContainsKey(TKey1 key1, TKey2 key2)
        {
            return _dict.ContainsKey(Tuple.Create(key1, key2));
        }

        public void Clear()
        {
            _dict.Clear();
        }

        public TValue GetValueOrDefault(TKey1 key1, TKey2 key2, TValue defaultValue)
        {
            return _dict.GetValOrDef(Tuple.Create(key1, key2), defaultValue);
        }

        public void Add(Tuple<TKey1, TKey2, TValue> item)
        {
            Add(item.Item1, item.Item2, item.Item3);
        }

        public bool Remove(Tuple<TKey1, TKey2, TValue> item)
        {
            // The stored value must also equal `Item3`; a pair holding a different value is left
            // in place and false is returned.
            return _dict.Remove(new KeyValuePair<Tuple<TKey1, TKey2>, TValue>(Tuple.Create(item.Item1, item.Item2), item.Item3));
        }

        public bool Contains(Tuple<TKey1, TKey2, TValue> item)
        {
            return _dict.Contains(new KeyValuePair<Tuple<TKey1, TKey2>, TValue>(Tuple.Create(item.Item1, item.Item2), item.Item3));
        }

        public void CopyTo(Tuple<TKey1, TKey2, TValue>[] array, int arrayIndex)
        {
            // Writes triples one by one from `arrayIndex`. Too small an array throws
            // `IndexOutOfRangeException` after the earlier slots are already filled.
            foreach (var tuple in this)
                array[arrayIndex++] = tuple;
        }

        public IEnumerator<Tuple<TKey1, TKey2, TValue>> GetEnumerator()
        {
            // Lazy iterator: triples are built as the caller advances. Changing the dictionary
            // mid-enumeration makes the inner enumerator throw `InvalidOperationException`.
            foreach (var entry in _dict)
                yield return new Tuple<TKey1, TKey2, TValue>(entry.Key.Item1, entry.Key.Item2, entry.Value);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

using System;
using System.Collections.Generic;

namespace Selrerix.Collections
{
    /// <summary>
    /// Dictionary keyed by a pair of keys; enumerates its entries as (key1, key2, value) tuples.
    /// </summary>
    public interface IMultiKeyDictionary<TKey1, TKey2, TValue> : ICollection<Tuple<TKey1, TKey2, TValue>>
    {
        ICollection<TValue> Values { get; }
        TValue this[TKey1 key1, TKey2 key2] { get; set; }
        void Add(TKey1 key1, TKey2 key2, TValue value);
        bool Remove(TKey1 key1, TKey2 key2);
        bool TryGetValue(TKey1 key1, TKey2 key2, out TValue value);
        bool ContainsKey(TKey1 key1, TKey2 key2);
    }
}

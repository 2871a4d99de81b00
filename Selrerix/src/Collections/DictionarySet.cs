/*
 * Groups values by key in a `HashSet`, creating the set on the first `Add` for that key; duplicate
 * values collapse.
 */
using System.Collections.Generic;

namespace Selrerix.Collections
{
    public class DictionarySet<TKey, TValue> : Dictionary<TKey, ISet<TValue>>
    {
        public void Add(TKey key, TValue value)
        {
            if (TryGetValue(key, out ISet<TValue> set))
                set.Add(value);
            else
                Add(key, new HashSet<TValue> { value });
        }
    }
}

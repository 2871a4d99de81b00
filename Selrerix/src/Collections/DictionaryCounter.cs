/*
 * Counts occurrences per key. `Add(key)` stores `One` the first time a key is seen and afterwards
 * replaces the stored value with `Inc` of it. Subclasses decide what `One` and `Inc` mean: int and
 * long counters add one, while the set variant disables them and collects distinct values per key
 * through its own two-argument `Add`. Reads, removal and enumeration pass straight to one inner
 * `Dictionary`. Writing a value directly is rejected, so stored values only change through the
 * counting methods.
 */
using System.Collections;
using System.Collections.Generic;

namespace Selrerix.Collections
{
    /// <summary>
    /// For example, adding "a" three times stores 1, then `Inc(1)` = 2, then `Inc(2)` = 3.
    /// </summary>
    public class DictionaryCounter<TKey> : DictionaryCounter<TKey, int>
    {
        protected override int One
        {
            get { return 1; }
        }

        protected override int Inc(int val)
        {
            return val + 1;
        }
    }

    /// <summary>
    /// Same counting as the int variant, but with a long value, for counts that need the wider
    /// range.
    /// </summary>
    public class DictionaryLongCounter<TKey> : DictionaryCounter<TKey, long>
    {
        protected override long One
        {
            get { return 1; }
        }

        protected override long Inc(long val)
        {
            return val + 1;
        }
    }

    /// <summary>
    /// Values are sets of distinct items, so `One`, `Inc` and single-argument `Add` all throw;
    /// callers must use `Add(key, val)`.
    /// </summary>
    public class DictionarySetCounter<TKey, TValue> : DictionaryCounter<TKey, ISet<TValue>>
    {
        protected override ISet<TValue> One
        {
            get { throw new System.NotSupportedException(); }
        }

        protected override ISet<TValue> Inc(ISet<TValue> val)
        {
            throw new System.NotSupportedException();
        }

        public override void Add(TKey key)
        {
            throw new System.NotSupportedException("Use void Add(TKey key, TValue val) instead");
        }

        /// <summary>
        /// Creates the `HashSet` the first time a key gets a value and writes it into `_counters`
        /// directly. Adding the same `val` twice leaves one element, so `Add("k", 1)` twice gives a
        /// set of one.
        /// </summary>
        public void Add(TKey key, TValue val)
        {
            ISet<TValue> vals;

            if (!_counters.TryGetValue(key, out vals))
            {
                vals = new HashSet<TValue>();
                _counters.Add(key, vals);
            }

            vals.Add(val);
        }
    }


    public abstract class DictionaryCounter<TKey, TValue> : IDictionary<TKey, TValue>
    {
        /// <summary>
        /// Protected so subclasses such as the set variant can insert entries without going through
        /// `One`/`Inc`.
        /// </summary>
        protected readonly IDictionary<TKey, TValue> _counters = new Dictionary<TKey, TValue>();

        /// <summary>
        /// Value stored for a key's first occurrence.
        /// </summary>
        protected abstract TValue One { get; }

        /// <summary>
        /// Produces the next value from the current one. It is only called for keys already
        /// present.
        /// </summary>
        protected abstract TValue Inc(TValue val);

        public TValue this[TKey key]
        {
            // An unseen key throws `KeyNotFoundException` here rather than reading as zero; use
            // `TryGetValue` or `ContainsKey` to probe.
            get { return _counters[key]; }
            set { throw new System.NotSupportedException("Can't set counter value directly"); }
        }

        public ICollection<TKey> Keys
        {
            get { return _counters.Keys; }
        }

        public ICollection<TValue> Values
        {
            get { return _counters.Values; }
        }

        public int Count
        {
            get { return _counters.Count; }
        }

        public bool IsReadOnly
        {
            get { return _counters.IsReadOnly; }
        }

        public virtual void Add(TKey key)
        {
            TValue val;

            // One lookup decides between inserting `One` and replacing with `Inc(val)`, so a key
            // is never added twice.
            if (!_counters.TryGetValue(key, out val))
                _counters.Add(key, One);
            else
                _counters[key] = Inc(val);
        }

        public void Add(TKey key, TValue value)
        {
            throw new System.NotSupportedException("Can't set counver value directly");
        }

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            // Routes to `Add(key, value)`, so this overload also throws `NotSupportedException`.
            Add(item.Key, item.Value);
        }

        public void Clear()
        {
            _counters.Clear();
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            // True only when both the key and its current count match.
            return _counters.Contains(item);
        }

        public bool ContainsKey(TKey key)
        {
            return _counters.ContainsKey(key);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            _counters.CopyTo(array, arrayIndex);
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return _counters.GetEnumerator();
        }

        public bool Remove(TKey key)
        {
            return _counters.Remove(key);
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            return _counters.Remove(item);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return _counters.TryGetValue(key, out value);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _counters.GetEnumerator();
        }
    }
}

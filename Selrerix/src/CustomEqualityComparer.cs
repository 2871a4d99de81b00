/*
 * Compares items by a value taken from each, handing equality and hashing of that value to another
 * comparer so the two stay consistent.
 */
using System;
using System.Collections.Generic;

namespace Selrerix
{
    public class CustomEqualityComparer<TItem, TValue> : IEqualityComparer<TItem>
    {
        readonly Func<TItem, TValue> _valueGetter;
        readonly IEqualityComparer<TValue> _valueComparer;

        public CustomEqualityComparer(Func<TItem, TValue> valueGetter, IEqualityComparer<TValue> valueComparer)
        {
            _valueGetter   = valueGetter;
            _valueComparer = valueComparer;
        }

        public bool Equals(TItem x, TItem y) => _valueComparer.Equals(_valueGetter(x), _valueGetter(y));

        /// <summary>
        /// Hashing the same extracted value keeps equal items in one bucket.
        /// </summary>
        public int GetHashCode(TItem obj) => _valueComparer.GetHashCode(_valueGetter(obj));
    }
}

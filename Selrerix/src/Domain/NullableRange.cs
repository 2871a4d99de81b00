/*
 * Range whose ends are optional, where a null end leaves that side open. The constructor rejects
 * min greater than max only when both are set. `Contains` is inclusive at both ends.
 */
using System;

namespace Selrerix.Domain
{
    public class NullableRange<T> : ValueObject<NullableRange<T>> 
        where T : struct, IComparable<T>
    { 
        public T? Min { get; private set; }
        public T? Max { get; private set; }

        protected NullableRange() { }

        public NullableRange(T? min, T? max)
        {
            if (min.HasValue && max.HasValue && min.Value.CompareTo(max.Value) > 0)
                throw new DomainViolationException("Incorrect range: [{0}; {1}]", min, max);

            Min = min;
            Max = max;
        }

        public bool Contains(T? value)
        {
            // A null value is rejected by throwing instead of returning false.
            if (value == null)
                throw new DomainViolationException("Cannot search \"nothing\" in range");

            // Example: with Min 3 and Max 7, `Contains(3)` and `Contains(7)` are true and
            // `Contains(8)` is false.
            if (Min != null && Max != null)
                return Min.Value.CompareTo(value.Value) <= 0
                       && Max.Value.CompareTo(value.Value) >= 0;

            // Only a lower bound: with Min 3, 100 is contained and 2 is not.
            if (Min != null)
                return Min.Value.CompareTo(value.Value) <= 0;

            if (Max != null)
                return Max.Value.CompareTo(value.Value) >= 0;

            // With both ends null, nothing is contained.
            return false;
        }
    }
}

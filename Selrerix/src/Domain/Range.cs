/*
 * Closed range [`Min`, `Max`] whose constructor rejects min greater than max. `Intersects` and
 * `Intersect` share one overlap test, and `Intersect` returns null when the ranges do not meet.
 */
using System;

namespace Selrerix.Domain
{
    public class Range<T> : ValueObject<Range<T>> 
        where T: struct, IComparable<T>
    {
        public T Min { get; private set; }
        public T Max { get; private set; }

        protected Range() { }

        public Range(T min, T max)
        {
            if (min.CompareTo(max) > 0)
                throw new DomainViolationException("Incorrect range: [{0}; {1}]", min, max);

            Min = min;
            Max = max;
        }

        public bool Contains(T value)
        {
            // Inclusive at both ends: [1,5] contains 1 and 5.
            return Min.CompareTo(value) <= 0 && Max.CompareTo(value) >= 0;
        }

        public bool Intersects(Range<T> other)
        {
            // Ranges that only touch still overlap: [1,5] and [5,9] intersect.
            if (Max.CompareTo(other.Min) < 0)
                return false;

            if (Min.CompareTo(other.Max) > 0)
                return false;

            return true;
        } 

        public Range<T> Intersect(Range<T> other)
        {
            if (Max.CompareTo(other.Min) < 0 || Min.CompareTo(other.Max) > 0)
                return null;

            var min = Min;
            var max = Max;

            // Takes the larger min and the smaller max. [1,5] with [3,9] gives [3,5], and [1,5]
            // with [5,9] gives [5,5].
            if (min.CompareTo(other.Min) < 0)
                min = other.Min;

            if (max.CompareTo(other.Max) > 0)
                max = other.Max;

            return new Range<T>(min, max);
        }
    }
}

/*
 * Gives subclasses equality and hashing by value, computed through reflection over the fields the
 * runtime type returns. Objects of different runtime types are never equal. Equal objects yield
 * equal hashes because both methods read the same fields in the same order. `==` and `!=` route
 * through `Equals`.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Selrerix.Domain
{
    public abstract class ValueObject<T> : IEquatable<T> where T : ValueObject<T>
    {
        public virtual bool Equals(T other)
        {
            if ((object)other == null || GetType() != other.GetType())
                return false;

            // Fields are read from the runtime type, so subclasses get value equality without
            // overriding anything; a type with no fields reports every instance of it as equal.
            var fields = GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);

            if (fields.Any())
            {
                foreach (var field in fields)
                {
                    var v1 = field.GetValue(this);
                    var v2 = field.GetValue(other);

                    // Unequal when exactly one value is null or `v1.Equals(v2)` is false; two
                    // nulls count as equal.
                    if ((v1 != null || v2 != null) && (v1 == null || !v1.Equals(v2)))
                        return false;
                }

                return true;
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            if (obj == this)
                return true;

            if (obj == null)
                return false;

            var other = obj as ValueObject<T>;

            if ((object)other == null)
                return false;

            return Equals((T)other);
        }

        public override int GetHashCode()
        {
            // Example: two non-null fields hashing to 7 and 3 give 31*114+7 = 3541, then 3541*59+3
            // = 208922.
            var hashCode = 31;

            var changeMultiplier = false;

            var fields = GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);

            if (fields.Any())
            {
                var values = fields.Select(item => item.GetValue(this)).ToList();

                foreach (var value in values)
                {
                    if (value == null)
                        hashCode = hashCode ^ 13;
                    else
                    {
                        hashCode = (hashCode * (changeMultiplier ? 59 : 114)) + value.GetHashCode();

                        changeMultiplier = !changeMultiplier;
                    }
                }
            }

            return hashCode;
        }

        public static bool operator ==(ValueObject<T> x, ValueObject<T> y)
        {
            // The static `object.Equals` returns true for the same reference or two nulls, false
            // when only one is null, and otherwise calls the override above.
            return Equals(x, y);
        }

        public static bool operator !=(ValueObject<T> x, ValueObject<T> y)
        {
            return !(x == y);
        }
    }
}

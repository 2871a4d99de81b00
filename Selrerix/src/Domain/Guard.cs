/*
 * Provides static checks that return quietly when a rule holds and throw DomainViolationException
 * when it fails. Domain constructors and update methods call them before assigning state.
 * Comparison checks work with any IComparable<T>, and the Assert overloads turn prepared messages
 * into exceptions. MultipleDomainViolationException is thrown only when several messages are
 * raised together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Selrerix.EnumHelpers;
using Selrerix.ExternalTypeExtensions;

namespace Selrerix.Domain;

public class Guard
{
    public static void AssertIsSet(EmailAddress email, string parameterName)
    {
        if (email == null || string.IsNullOrEmpty(email.Value)) RaiseError(ValueNotSetFor(parameterName));
    }

    public static void AssertIsSet(string value, string parameterName)
    {
        if (string.IsNullOrEmpty(value)) RaiseError(ValueNotSetFor(parameterName));
    }

    public static void AssertIsSet(object value, string parameterName)
    {
        if (value == null) RaiseError(ValueNotSetFor(parameterName));
    }

    /// <summary>
    /// A null value passes, because only a set string has its length checked.
    /// </summary>
    public static void AssertIsNoLongerThan(string value, int length, string parameterName)
    {
        if (value is not null && value.Length > length)
            RaiseError(ValueLengthIsLongerThan(parameterName, length));
    }

    public static void AssertIsNotEmpty<T>(IEnumerable<T> collection, string parameterName)
    {
        AssertIsSet(collection, parameterName);
        if (!collection.Any()) throw new DomainViolationException("{0} can not be empty", parameterName);
    }

    /// <summary>
    /// Unlike AssertIsSet(string), this also rejects a whitespace-only string such as "  ".
    /// </summary>
    public static void AssertIsNotEmpty(string value, string parameterName)
    {
        if (string.IsNullOrWhiteSpace(value)) RaiseError(ValueNotSetFor(parameterName));
    }

    /// <summary>
    /// Null or empty fails first through AssertIsSet. Otherwise the length must match exactly: with
    /// size 3, "abcd" throws.
    /// </summary>
    public static void AssertIsFixedSize(int size, string value, string parameterName)
    {
        AssertIsSet(value, parameterName);
        if (value.Length != size) throw new DomainViolationException("Length of {0} was {1} but it should be {2}", parameterName, value.Length, size);
    }

    /// <summary>
    /// Equal bounds count as a valid interval. The check fails only when min compares greater than
    /// max.
    /// </summary>
    public static void AssertIsValidInterval<T>(T min, T max, string intervalName) where T : IComparable<T>
    {
        if (min.CompareTo(max) > 0) throw new DomainViolationException("{0} must be a valid interval", intervalName);
    }

    /// <summary>
    /// Both bounds are inclusive. With min 5 and max 10, both 5 and 10 pass, while 4 and 11 throw.
    /// </summary>
    public static void AssertIsInRange<T>(T value, T min, T max, string parameterName) where T : IComparable<T>
    {
        AssertIsMoreOrEqualThan(value, min, parameterName);
        AssertIsLessOrEqualThan(value, max, parameterName);
    }

    public static void AssertIsMoreThan<T>(T value, T min, string parameterName) where T : IComparable<T>
    {
        if (value.CompareTo(min) <= 0)
            throw new DomainViolationException("{0} has to be bigger than {1}", parameterName, min);
    }

    public static void AssertIsLessThan<T>(T value, T max, string parameterName) where T : IComparable<T>
    {
        if (value.CompareTo(max) >= 0)
            throw new DomainViolationException("{0} has to be less than {1}", parameterName, max);
    }

    public static void AssertIsMoreOrEqualThan<T>(T value, T min, string parameterName) where T : IComparable<T>
    {
        if (value.CompareTo(min) < 0)
            throw new DomainViolationException("{0} has to be bigger than or equal to {1}", parameterName, min);
    }
    
    public static void AssertIsMoreOrEqualThan<T>(T value, T min, string parameterName, string errorMessage) where T : IComparable<T>
    {
        if (value.CompareTo(min) < 0)
            throw new DomainViolationException(errorMessage + " " + "{0} has to be bigger than or equal to {1}", parameterName, min);
    }

    public static void AssertIsLessOrEqualThan<T>(T value, T max, string parameterName) where T : IComparable<T>
    {
        if (value.CompareTo(max) > 0)
            throw new DomainViolationException("{0} has to be less than or equal to {1}", parameterName, max);
    }

    public static void AssertIsLessOrEqualThan<T>(T value, T max, string parameterName, string errorMessage) where T : IComparable<T>
    {
        if (value.CompareTo(max) > 0)
        {
            throw new DomainViolationException(errorMessage + " " + "{0} has to be less than or equal to {1}",
                parameterName, max);
        }
    }

    /// <summary>
    /// For a flags enum, all defined values are ORed into one mask, and the input fails if it has
    /// any bit outside that mask. With defined values 1, 2 and 4 the mask is 7, so input 9 gives ~7
    /// &amp; 9 = 8 &gt; 0 and throws. For other enums the value must match a defined member
    /// exactly.
    /// </summary>
    public static void AssertIsValueDefinedInEnum<TEnum>(TEnum value, string parameterName) where TEnum : struct
    {
        var values = Enum<TEnum>.GetValues(false).ToList();

        if (value.IsFlagsEnum())
        {
            var input = Convert.ToInt64(value);

            var exists = values.Aggregate<TEnum, long>(0, (current, flag) => current | Convert.ToInt64(flag));

            if ((~exists & input) > 0)
                Assert("{0} is out of range of available values", value);
        }
        else
        {
            if (!values.Contains(value)) Assert("{0} is out of range of available values", value);
        }
    }
    
    public static void AssertWithExt(string message, object extensions) =>
        RaiseError(message, extensions?.ToDictionary());
    
    /// <summary>
    /// The message is formatted with string.Format before it is raised, so args fill its {0}, {1}
    /// placeholders.
    /// </summary>
    public static void Assert(string message, params object[] args) =>
        RaiseError(string.Format(message, args));
    
    public static void AssertWithExt(string[] errors, object extensions) =>
        throw new MultipleDomainViolationException(errors, extensions?.ToDictionary());

    /// <summary>
    /// Two or more errors go into a single MultipleDomainViolationException with no extensions. A
    /// single error, or an empty array (which yields a null message), takes the single-message
    /// path.
    /// </summary>
    public static void Assert(string[] errors)
    {
        if (errors.Length > 1)
            AssertWithExt(errors, null);
        else
            Assert(errors.SingleOrDefault());
    }

    private static string ValueLengthIsLongerThan(string parameterName, int length) =>
        $"{parameterName} length has to be less than or equal to {length}.";

    private static string ValueNotSetFor(string parameterName) => parameterName + " has to be set to a value.";

    /// <summary>
    /// Every check in this class that goes through RaiseError throws here, with extensions left
    /// null unless AssertWithExt passes them.
    /// </summary>
    private static void RaiseError(string message, IDictionary<string, object> extensions = null) =>
        throw new DomainViolationException(message, extensions);
}

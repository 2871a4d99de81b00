using System.Collections.Generic;
using System.Linq;

namespace Selrerix.ExternalTypeExtensions;

public static class ValueExtensions
{
    /// <summary>
    /// Null or "" is empty; whitespace is not.
    /// </summary>
    public static bool IsEmpty(this string value) => string.IsNullOrEmpty(value);

    /// <summary>
    /// Null or without items.
    /// </summary>
    public static bool IsEmpty<T>(this IEnumerable<T> items) => items == null || !items.Any();

    /// <summary>
    /// True stays true; false and null become null, so the value drops out of query strings.
    /// </summary>
    public static bool? TrueOnly(this bool? value) => value == true ? true : null;

    /// <summary>
    /// Values above zero stay; zero, negatives and null become null.
    /// </summary>
    public static int? PositiveOnly(this int? value) => value > 0 ? value : null;
}

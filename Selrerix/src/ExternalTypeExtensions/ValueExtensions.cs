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

public static class ValueOnlyExtensions
{
    public static bool? TrueOnly(this bool value) => value ? true : null;

    public static int? PositiveOnly(this int value) => value > 0 ? value : null;

    public static decimal? PositiveOnly(this decimal? value) => value > 0 ? value : null;

    /// <summary>
    /// Null for null, empty or whitespace text.
    /// </summary>
    public static string NonEmptyOnly(this string value) => string.IsNullOrWhiteSpace(value) ? null : value;

    public static string GetNotNull(this string value) => value ?? string.Empty;

    public static IEnumerable<T> GetNotNull<T>(this IEnumerable<T> items) => items ?? Enumerable.Empty<T>();
}

public static class EnumerableExtensions
{
    public static void ForEach<T>(this IEnumerable<T> items, System.Action<T> action)
    {
        foreach (var item in items.ToList()) action(item);
    }

    /// <summary>
    /// The items that match the predicate, then the ones that don't.
    /// </summary>
    public static (List<T> Matching, List<T> Others) Split<T>(this IEnumerable<T> items, System.Func<T, bool> predicate)
    {
        var lookup = items.ToLookup(predicate);
        return (lookup[true].ToList(), lookup[false].ToList());
    }
}

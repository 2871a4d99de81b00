using System.Collections.Generic;

namespace Selrerix.ExternalTypeExtensions;

public static class DictionaryExtensions
{
    public static TValue GetValOrDef<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default) =>
        key != null && dictionary.TryGetValue(key, out var value) ? value : defaultValue;
}

public static class StringExtensions
{
    /// <summary>
    /// A hash of the characters that is the same in every process (string.GetHashCode is randomised).
    /// </summary>
    public static int GetDeterministicHashCode(this string value)
    {
        unchecked
        {
            var hash = 23;
            foreach (var c in value) hash = hash * 31 + c;
            return hash;
        }
    }
}

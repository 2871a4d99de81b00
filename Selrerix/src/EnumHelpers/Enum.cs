using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using Selrerix.Serialization;

namespace Selrerix.EnumHelpers;

/// <summary>
/// One member of an enum with its display name ([Display(Name)], else the member name).
/// </summary>
public class EnumInfo
{
    public object Value { get; init; }
    public string Name { get; init; }
    public string DisplayName { get; init; }
    public int Order { get; init; }
    public bool IsObsolete { get; init; }
    public string[] OldNames { get; init; }
}

public static class EnumCache
{
    private static readonly Dictionary<Type, EnumInfo[]> Cache = new();

    /// <summary>
    /// Members in [Order] order; members without it keep their declaration order after those with it.
    /// </summary>
    public static EnumInfo[] GetInfo(Type enumType)
    {
        lock (Cache)
        {
            if (Cache.TryGetValue(enumType, out var infos)) return infos;
            infos = (Nullable.GetUnderlyingType(enumType) ?? enumType).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Select((f, i) => new EnumInfo
                {
                    Value = f.GetValue(null),
                    Name = f.Name,
                    DisplayName = f.GetCustomAttribute<DisplayAttribute>()?.Name ?? f.Name,
                    Order = f.GetCustomAttribute<OrderAttribute>()?.Order ?? int.MaxValue,
                    IsObsolete = f.GetCustomAttribute<ObsoleteAttribute>() != null,
                    OldNames = f.GetCustomAttribute<OldNamesAttribute>()?.Names ?? Array.Empty<string>()
                })
                .Select((info, i) => (info, i))
                .OrderBy(x => x.info.Order).ThenBy(x => x.i)
                .Select(x => x.info)
                .ToArray();
            return Cache[enumType] = infos;
        }
    }
}

public static class Enum<TEnum>
{
    /// <summary>
    /// All members; with includeObsolete false the ones marked [Obsolete] are left out.
    /// </summary>
    public static IEnumerable<TEnum> GetValues(bool includeObsolete = true) =>
        EnumCache.GetInfo(typeof(TEnum)).Where(i => includeObsolete || !i.IsObsolete).Select(i => (TEnum)i.Value);

    public static string[] GetNames() => EnumCache.GetInfo(typeof(TEnum)).Select(i => i.Name).ToArray();

    /// <summary>
    /// Accepts a member name, a former name ([OldNames]) or a number; names are case-insensitive.
    /// </summary>
    public static TEnum Parse(string value)
    {
        var info = EnumCache.GetInfo(typeof(TEnum))
            .FirstOrDefault(i => i.OldNames.Contains(value, StringComparer.OrdinalIgnoreCase));
        return info != null ? (TEnum)info.Value : (TEnum)Enum.Parse(typeof(TEnum), value, true);
    }
}

public static class EnumExtensions
{
    public static TEnum ToEnum<TEnum>(object value) where TEnum : struct =>
        value is string s ? Enum<TEnum>.Parse(s) : (TEnum)Enum.ToObject(typeof(TEnum), value);

    /// <summary>
    /// The single defined flags set in a flags value, in declaration order; None (0) is left out.
    /// </summary>
    public static IEnumerable<TEnum> ExtractFlags<TEnum>(this TEnum value) where TEnum : struct, Enum =>
        Enum.GetValues<TEnum>().Where(flag => Convert.ToInt64(flag) != 0 && (Convert.ToInt64(flag) & (Convert.ToInt64(flag) - 1)) == 0 && value.HasFlag(flag));

    public static bool IsFlagsEnum<TEnum>(this TEnum value) where TEnum : struct =>
        typeof(TEnum).IsDefined(typeof(FlagsAttribute), false);

    /// <summary>
    /// The member's [Display(Name)], else its name.
    /// </summary>
    public static string DisplayName(this Enum value) =>
        value.GetType().GetField(value.ToString())?.GetCustomAttribute<DisplayAttribute>()?.Name ?? value.ToString();

    /// <summary>
    /// The member's [Description] text, else its name.
    /// </summary>
    public static string Description(this Enum value) =>
        value.GetType().GetField(value.ToString())?.GetCustomAttribute<System.ComponentModel.DescriptionAttribute>()?.Description ?? value.ToString();
}

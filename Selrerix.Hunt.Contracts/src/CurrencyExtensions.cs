/*
 * The static constructor builds three lookup tables once by reflecting over the members of the
 * Currency enum. It keeps only members whose CurrencyIsoCodeAttribute gives a non-blank code. The
 * extension methods then read these tables: one maps a currency to its code, and the other two map
 * a code or a display name back to a currency, ignoring case. Members without the attribute are in
 * none of the tables, so they have no code and neither parse method returns them.
 */
namespace Selrerix.Hunt
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Selrerix.EnumHelpers;

    public static class CurrencyExtensions
    {
        private static readonly IDictionary<Currency, string> _isoCodeByCurrency;
                
        private static readonly IDictionary<string, Currency> _currencyByIsoCode;
        private static readonly IDictionary<string, Currency> _currencyByName;

        static CurrencyExtensions()
        {
            // Each enum member is a public static field. GetRawConstantValue yields its underlying
            // value, which is cast back to Currency. A missing attribute makes IsoCode null, so
            // the Where drops that member.
            var pairs = typeof(Currency)
                .GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)
                .Select(member => new
                    {
                        Currency = (Currency)member.GetRawConstantValue(),
                        IsoCode = member.GetCustomAttribute<CurrencyIsoCodeAttribute>()?.Iso4217Alpha3
                    })
                .Where(c => !string.IsNullOrWhiteSpace(c.IsoCode))
                .ToList();

            // ToDictionary throws on a duplicate key. If two kept members share a value, a code or
            // a display name, the static constructor fails and every method here throws
            // TypeInitializationException.
            _isoCodeByCurrency = pairs.ToDictionary(c => c.Currency, c => c.IsoCode);
            
            _currencyByIsoCode = pairs.ToDictionary(
                c => c.IsoCode,
                c => c.Currency,
                StringComparer.OrdinalIgnoreCase);

            // Names are keyed by DisplayName, the value CurrencyDescriptor exposes as Sign, not by
            // Description.
            _currencyByName = pairs.ToDictionary(
                c => c.Currency.DisplayName(),
                c => c.Currency,
                StringComparer.OrdinalIgnoreCase);
        }

        public static string GetIso4217Alpha3Code(this Currency currency)
        {
            // A currency without a code is not in the table, so TryGetValue leaves code null and
            // null is returned.
            _isoCodeByCurrency.TryGetValue(currency, out var code);
            return code;
        }

        public static Currency? ParseCurrencyIso4217Alpha3Code(this string currencyIso4217Alpha3Code)
        {
            // Blank input returns null. Other input is not trimmed, so a padded code misses the
            // lookup and also yields null.
            if (string.IsNullOrWhiteSpace(currencyIso4217Alpha3Code))
            { return null; }

            if (_currencyByIsoCode.TryGetValue(currencyIso4217Alpha3Code, out var currency))
            { return currency; }

            return null;
        }

        public static Currency? ParseCurrencyName(this string currencyName)
        {
            // Only null is screened, because a Dictionary lookup throws on a null key; unknown
            // names miss the lookup and return null.
            if (currencyName == null)
            { return null; }

            if (_currencyByName.TryGetValue(currencyName, out var currency))
            { return currency; }

            return null;
        }
    }
}

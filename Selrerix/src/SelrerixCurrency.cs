/*
 * Wraps a three-letter currency code in a type that upper-cases and validates the code once, in
 * the constructor, and then compares, hashes and converts by that code alone. Display name and
 * sign come from a static table built during type initialization and keyed by the upper-case code;
 * the properties fall back to the code when it has no entry. Implicit operators convert to and
 * from string, and the converter class at the end routes its string conversions through those same
 * operators, so every path that creates a currency from text goes through the constructor's
 * checks. The static instances and the table are the only shared state, and the shown code only
 * reads them after initialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Selrerix.ExternalTypeExtensions;

namespace Selrerix;

/// <summary>
///     ISO 4217 Standard currency codes
/// </summary>
[TypeConverter(typeof(SelrerixCurrencyTypeConverter))]
public class SelrerixCurrency : IComparable<SelrerixCurrency>, IComparable
{
    /// <summary>
    /// Always three characters, upper-cased by the constructor, so the table lookups and
    /// comparisons use one casing.
    /// </summary>
    private readonly string _iso3Code;

    /// <summary>
    /// Validation happens in two steps, then the code is normalized once so that equality, hashing
    /// and the table lookups all see one form: "usd" becomes "USD", while "EURO" or "US" throws
    /// ArgumentException.
    /// </summary>
    public SelrerixCurrency(string iso3Code)
    {
        // Null, empty and whitespace are rejected before the length check, so a null never reaches
        // Length.
        if (string.IsNullOrWhiteSpace(iso3Code))
            throw new ArgumentException("A valid currency ISO 4217 alpha3 code should be provided");

        // Only the length is checked; any three characters, even unknown codes or digits, are
        // accepted.
        if (iso3Code.Length != 3) throw new ArgumentException("A valid currency ISO 4217 alpha3 code should be provided");

        // ToUpperInvariant ignores the current culture.
        _iso3Code = iso3Code.ToUpperInvariant();
    }

    /// <summary>
    /// Returns the stored upper-case code, the same string that ToString and the implicit string
    /// conversion produce.
    /// </summary>
    public string Iso3 => _iso3Code;

    /// <summary>
    /// Codes missing from the table fall back to the code itself, so Name never returns null.
    /// </summary>
    public string Name => _currencyByIso3.GetValOrDef(_iso3Code)?.Name ??
                          _iso3Code;
    /// <summary>
    /// Falls back to the code itself for codes missing from the table.
    /// </summary>
    public string Sign => _currencyByIso3.GetValOrDef(_iso3Code)?.Sign ??
                          _iso3Code;
    /// <summary>
    /// Lower-case form of the code, for example "usd".
    /// </summary>
    public string Stripe => _iso3Code.ToLowerInvariant();

    /// <summary>
    /// These static fields are initialized in textual order, before the table below, but the
    /// constructor does not read the table, so the order is harmless.
    /// </summary>
    public static readonly SelrerixCurrency Usd = new("USD");
    /// <summary>
    /// Equality is by code, not by reference, so a freshly built new("eur") is equal to this
    /// instance under Equals, == and as a dictionary key, even though it is a different object.
    /// </summary>
    public static readonly SelrerixCurrency Eur = new("EUR");
    /// <summary>
    /// Each of these predefined codes has an entry in the table below, so their Name and Sign come
    /// from it: for example Cad.Sign is "C$" and Zar.Name is "South Africa Rand".
    /// </summary>
    public static readonly SelrerixCurrency Rub = new("RUB");
    public static readonly SelrerixCurrency Zar = new("ZAR");
    public static readonly SelrerixCurrency Gbp = new("GBP");
    public static readonly SelrerixCurrency Cad = new("CAD");

    /// <summary>
    /// ToDictionary throws on a duplicate Iso3, so adding an entry whose code already exists breaks
    /// type initialization and makes every use of this class fail. Keys are case-sensitive and must
    /// stay upper-case to match the constructor.
    /// </summary>
    private static IDictionary<string, CurrencyInfo> _currencyByIso3 =
        new[] {
                  new CurrencyInfo
                      { Name = "Albania Lek", Iso3 = "ALL", Sign = "Lek" },
                  new CurrencyInfo
                      { Name = "Afghanistan Afghani", Iso3 = "AFN", Sign = "؋" },
                  new CurrencyInfo
                      { Name = "Argentina Peso", Iso3 = "ARS", Sign = "$" },
                  new CurrencyInfo
                      { Name = "Aruba Guilder", Iso3 = "AWG", Sign = "ƒ" },
                  new CurrencyInfo
                      { Name = "Australia Dollar", Iso3 = "AUD", Sign = "$" },
                  new CurrencyInfo
                      { Name = "Azerbaijan Manat", Iso3 = "AZN", Sign = "₼" },
                  new CurrencyInfo
                      { Name = "Bahamas Dollar", Iso3 = "BSD", Sign = "$" },
                  new CurrencyInfo
                      { Name = "Barbados Dollar", Iso3 = "BBD", Sign = "$" },
                  new CurrencyInfo
                      { Name = "Belarus Ruble", Iso3 = "BYN", Sign = "Br" },
                  new CurrencyInfo
                      { Name = "Belize Dollar", Iso3 = "BZD", Sign = "BZ$" },
                  new CurrencyInfo
                      { Name = "Bermuda Dollar", Iso3 = "BMD", Sign = "$" },
                  new CurrencyInfo
                      { Name = "Bolivia Bolíviano", Iso3 = "BOB", Sign = "$b" },
                  new CurrencyInfo
                      { Name = "Bosnia and Herzegovina Convertible Mark", Iso3 = "BAM", Sign = "KM" },
                  new CurrencyInfo
                      { Name = "Botswana Pula", Iso3 = "BWP", Sign = "P" },
                  new CurrencyInfo
                      { Name = "Bulgaria Lev", Iso3 = "BGN", Sign = "лв" },
                  new CurrencyInfo
                      { Name = "Brazil Real", Iso3 = "BRL", Sign = "R$" },
                  new CurrencyInfo
                      { Name = "Brunei Darussalam Dollar", Iso3 = "BND", Sign = "$" },
                  new CurrencyInfo
                      { Name = "Cambodia Riel", Iso3 = "KHR", Sign = "៛" },
                  new CurrencyInfo
                      { Name = "Canada Dollar", Iso3 = "CAD", Sign = "C$" },
                  new CurrencyInfo
                      { Name = "Cayman Islands Dollar", Iso3 = "KYD", Sign = "$" },
                  new CurrencyInfo
                      { Name = "Chile Peso", Iso3 = "CLP", Sign = "$" },
                  new CurrencyInfo
                      { Name = "China Yuan Renminbi", Iso3 = "CNY", Sign = "¥" },
                  new CurrencyInfo
                      { Name = "Colombia Peso", Iso3 = "COP", Sign = "$" },
                  new CurrencyInfo
                      { Name = "Costa Rica Colon", Iso3 = "CRC", Sign = "₡" },
                  new CurrencyInfo
                      { Name = "Croatia Kuna", Iso3 = "HRK", Sign = "kn" },
                  new CurrencyInfo
                      { Name = "Cuba Peso", Iso3 = "CUP", Sign = "₱" },
                  new CurrencyInfo
                      { Name = "Czech Republic Koruna", Iso3 = "CZK", Sign = "Kč" },
                  new CurrencyInfo
                      { Name = "Denmark Krone", Iso3 = "DKK", Sign = "kr" },
                  new CurrencyInfo
                      { Name = "Dominican Republic Peso", Iso3 = "DOP", Sign = "RD$" },
                  new CurrencyInfo
                      { Name = "East Caribbean Dollar", Iso3 = "XCD", Sign = "$" },
                  new CurrencyInfo
                      { Name = "Egypt Pound", Iso3 = "EGP", Sign = "£" },
                  new CurrencyInfo
                      { Name = "El Salvador Colon", Iso3 = "SVC", Sign = "$" },
                  new CurrencyInfo
                      { Name = "Euro Member Countries", Iso3 = "EUR", Sign = "€" },
                  new CurrencyInfo
                      { Name = "Falkland Islands (Malvinas) Pound", Iso3 = "FKP", Sign = "£" },
                  new CurrencyInfo
                      { Name = "Fiji Dollar", Iso3 = "FJD", Sign = "$" },
                  new CurrencyInfo
                      { Name = "Ghana Cedi", Iso3 = "GHS", Sign = "¢" },
                  new CurrencyInfo
                      { Name = "Gibraltar Pound", Iso3 = "GIP", Sign = "£" },
                  new CurrencyInfo
                      { Name = "Guatemala Quetzal", Iso3 = "GTQ", Sign = "Q" },
                  new CurrencyInfo
                      { Name = "Guernsey Pound", Iso3 = "GGP", Sign = "£" },
                  new CurrencyInfo
                      { Name = "Guyana Dollar", Iso3 = "GYD", Sign = "$" },
                  new CurrencyInfo
                      { Name = "Honduras Lempira", Iso3 = "HNL", Sign = "L" },
                  new CurrencyInfo
                      { Name = "Hong Kong Dollar", Iso3 = "HKD", Sign = "$" },
                  new CurrencyInfo
                      { Name = "Hungary Forint", Iso3 = "HUF", Sign = "Ft" },
                  new CurrencyInfo
                      { Name = "Iceland Krona", Iso3 = "ISK", Sign = "kr" },
                  new CurrencyInfo
                      { Name = "India Rupee", Iso3 = "INR", Sign = "₹" },
                  new CurrencyInfo
                      { Name = "Indonesia Rupiah", Iso3 = "IDR", Sign = "Rp" },
                  new CurrencyInfo
                      { Name = "Iran Rial", Iso3 = "IRR", Sign = "﷼" },
                  new CurrencyInfo
                      { Name = "Isle of Man Pound", Iso3 = "IMP", Sign = "£" },
                  new CurrencyInfo
                      { Name = "Israel Shekel", Iso3 = "ILS", Sign = "₪" },
                  new CurrencyInfo
                      { Name = "Jamaica Dollar", Iso3 = "JMD", Sign = "J$" },
                  new CurrencyInfo
                      { Name = "Japan Yen", Iso3 = "JPY", Sign = "¥" },
                  new CurrencyInfo
                      { Name = "Jersey Pound", Iso3 = "JEP", Sign = "£" },
                  new CurrencyInfo
                      { Name = "Kazakhstan Tenge", Iso3 = "KZT", Sign = "лв" },
                  new CurrencyInfo
                      { Name = "Kyrgyzstan Som", Iso3 = "KGS", Sign = "лв" },
                  new CurrencyInfo
                      { Name = "Laos Kip", Iso3 = "LAK", Sign = "₭" },
                  new CurrencyInfo
                      { Name = "Lebanon Pound", Iso3 = "LBP", Sign = "£" },
                  new CurrencyInfo
                      { Name = "Liberia Dollar", Iso3 = "LRD", Sign = "$" },
                  new CurrencyInfo
                      { Name = "Macedonia Denar", Iso3 = "MKD", Sign = "ден" },
                  new CurrencyInfo
                      { Name = "Malaysia Ringgit", Iso3 = "MYR", Sign = "RM" },
                  new CurrencyInfo
                      { Name = "Mauritius Rupee", Iso3 = "MUR", Sign = "₨" },
                  new CurrencyInfo
                      { Name = "Mexico Peso", Iso3 = "MXN", Sign = "$" },
                  new CurrencyInfo
                      { Name = "Mongolia Tughrik", Iso3 = "MNT", Sign = "₮" },
                  new CurrencyInfo
                      { Name = "Moroccan-dirham", Iso3 = "MAD", Sign = "د.إ" },
                  new CurrencyInfo
                      { Name = "Mozambique Metical", Iso3 = "MZN", Sign = "MT" },
                  new CurrencyInfo
                      { Name = "Namibia Dollar", Iso3 = "NAD", Sign = "$" },
                  new CurrencyInfo
                      { Name = "Nepal Rupee", Iso3 = "NPR", Sign = "₨" },
                  new CurrencyInfo
                      { Name = "Netherlands Antilles Guilder", Iso3 = "ANG", Sign = "ƒ" },
                  new CurrencyInfo
                      { Name = "New Zealand Dollar", Iso3 = "NZD", Sign = "$" },
                  new CurrencyInfo
                      { Name = "Nicaragua Cordoba", Iso3 = "NIO", Sign = "C$" },
                  new CurrencyInfo
                      { Name = "Nigeria Naira", Iso3 = "NGN", Sign = "₦" },
                  new CurrencyInfo
                      { Name = "North Korean Won", Iso3 = "KPW", Sign = "₩" },
                  new CurrencyInfo
                      { Name = "Norway Krone", Iso3 = "NOK", Sign = "kr" },
                  new CurrencyInfo
                      { Name = "Oman Rial", Iso3 = "OMR", Sign = "﷼" },
                  new CurrencyInfo
                      { Name = "Pakistan Rupee", Iso3 = "PKR", Sign = "₨" },
                  new CurrencyInfo
                      { Name = "Panama Balboa", Iso3 = "PAB", Sign = "B/." },
                  new CurrencyInfo
                      { Name = "Paraguay Guarani", Iso3 = "PYG", Sign = "Gs" },
                  new CurrencyInfo
                      { Name = "Peru Sol", Iso3 = "PEN", Sign = "S/." },
                  new CurrencyInfo
                      { Name = "Philippines Peso", Iso3 = "PHP", Sign = "₱" },
                  new CurrencyInfo
                      { Name = "Poland Zloty", Iso3 = "PLN", Sign = "zł" },
                  new CurrencyInfo
                      { Name = "Qatar Riyal", Iso3 = "QAR", Sign = "﷼" },
                  new CurrencyInfo
                      { Name = "Romania Leu", Iso3 = "RON", Sign = "lei" },
                  new CurrencyInfo
                      { Name = "Russia Ruble", Iso3 = "RUB", Sign = "₽" },
                  new CurrencyInfo
                      { Name = "Saint Helena Pound", Iso3 = "SHP", Sign = "£" },
                  new CurrencyInfo
                      { Name = "Saudi Arabia Riyal", Iso3 = "SAR", Sign = "﷼" },
                  new CurrencyInfo
                      { Name = "Serbia Dinar", Iso3 = "RSD", Sign = "Дин." },
                  new CurrencyInfo
                      { Name = "Seychelles Rupee", Iso3 = "SCR", Sign = "₨" },
                  new CurrencyInfo
                      { Name = "Singapore Dollar", Iso3 = "SGD", Sign = "$" },
                  new CurrencyInfo
                      { Name = "Solomon Islands Dollar", Iso3 = "SBD", Sign = "$" },
                  new CurrencyInfo
                      { Name = "Somalia Shilling", Iso3 = "SOS", Sign = "S" },
                  new CurrencyInfo
                      { Name = "South Korean Won", Iso3 = "KRW", Sign = "₩" },
                  new CurrencyInfo
                      { Name = "South Africa Rand", Iso3 = "ZAR", Sign = "R" },
                  new CurrencyInfo
                      { Name = "Sri Lanka Rupee", Iso3 = "LKR", Sign = "₨" },
                  new CurrencyInfo
                      { Name = "Sweden Krona", Iso3 = "SEK", Sign = "kr" },
                  new CurrencyInfo
                      { Name = "Switzerland Franc", Iso3 = "CHF", Sign = "CHF" },
                  new CurrencyInfo
                      { Name = "Suriname Dollar", Iso3 = "SRD", Sign = "$" },
                  new CurrencyInfo
                      { Name = "Syria Pound", Iso3 = "SYP", Sign = "£" },
                  new CurrencyInfo
                      { Name = "Taiwan New Dollar", Iso3 = "TWD", Sign = "NT$" },
                  new CurrencyInfo
                      { Name = "Thailand Baht", Iso3 = "THB", Sign = "฿" },
                  new CurrencyInfo
                      { Name = "Trinidad and Tobago Dollar", Iso3 = "TTD", Sign = "TT$" },
                  new CurrencyInfo
                      { Name = "Turkey Lira", Iso3 = "TRY", Sign = "₺" },
                  new CurrencyInfo
                      { Name = "Tuvalu Dollar", Iso3 = "TVD", Sign = "$" },
                  new CurrencyInfo
                      { Name = "Ukraine Hryvnia", Iso3 = "UAH", Sign = "₴" },
                  new CurrencyInfo
                      { Name = "UAE-Dirham", Iso3 = "AED", Sign = "د.إ" },
                  new CurrencyInfo
                      { Name = "United Kingdom Pound", Iso3 = "GBP", Sign = "£" },
                  new CurrencyInfo
                      { Name = "United States Dollar", Iso3 = "USD", Sign = "$" },
                  new CurrencyInfo
                      { Name = "Uruguay Peso", Iso3 = "UYU", Sign = "$U" },
                  new CurrencyInfo
                      { Name = "Uzbekistan Som", Iso3 = "UZS", Sign = "лв" },
                  new CurrencyInfo
                      { Name = "Venezuela Bolívar", Iso3 = "VEF", Sign = "Bs" },
                  new CurrencyInfo
                      { Name = "Viet Nam Dong", Iso3 = "VND", Sign = "₫" },
                  new CurrencyInfo
                      { Name = "Yemen Rial", Iso3 = "YER", Sign = "﷼" },
                  new CurrencyInfo
                      { Name = "Zimbabwe Dollar", Iso3 = "ZWD", Sign = "Z$" }
              }.ToDictionary(c => c.Iso3);

    /// <summary>
    /// A null other sorts before this instance. The comparison is culture-sensitive string
    /// ordering, not ordinal.
    /// </summary>
    public int CompareTo(SelrerixCurrency other)
    {
        // A positive result means this instance is greater, which puts null first in an ascending
        // sort.
        if (other == null) return 1;

        // Both sides are already upper-case, so casing never affects the order: Eur against Usd
        // compares "EUR" with "USD" and gives a negative value, placing Eur first.
        return _iso3Code.CompareTo(other._iso3Code);
    }

    /// <summary>
    /// Non-generic form for sorts that use IComparable; any non-currency object throws instead of
    /// comparing.
    /// </summary>
    public int CompareTo(object obj)
    {
        // A null argument gets the same answer as the generic overload, so both overloads order
        // null first.
        if (obj == null) return 1;
        // Delegates to the typed overload, so the two comparisons cannot drift apart.
        if (obj is SelrerixCurrency c) return CompareTo(c);
        // The message names the full type of the rejected argument, which helps locate a
        // mixed-type collection being sorted.
        throw new ArgumentException("Can't compare SelrerixCurrency with " + obj.GetType()
                                                                            .FullName);
    }

    /// <summary>
    /// Returns the upper-case code, so passing x.ToString() back to the constructor yields a
    /// currency equal to x.
    /// </summary>
    public override string ToString() => _iso3Code;

    /// <summary>
    /// A deterministic hash keeps values stable across processes, unlike string.GetHashCode. Equal
    /// codes are already the same case, so the hash agrees with Equals.
    /// </summary>
    public override int GetHashCode() => _iso3Code.GetDeterministicHashCode();

    /// <summary>
    /// Returns false for null or any non-currency object, since the other code is then null.
    /// </summary>
    public override bool Equals(object obj) => _iso3Code.Equals((obj as SelrerixCurrency)?._iso3Code,
                                                                StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Two nulls are equal; otherwise defers to Equals, which treats a null right side as unequal.
    /// </summary>
    public static bool operator ==(SelrerixCurrency a, SelrerixCurrency b)
    {
        // A null left operand cannot call Equals, so the two-null case is settled here, and null
        // == Usd is false.
        if (a is null) return b is null;
        // If b is null, Equals compares against a null string and returns false, so a non-null
        // currency never equals null.
        return a.Equals(b);
    }

    /// <summary>
    /// Mirrors the equality operator with the results negated, so for any pair exactly one of ==
    /// and != is true.
    /// </summary>
    public static bool operator !=(SelrerixCurrency a, SelrerixCurrency b)
    {
        // Null on the left is unequal only to a non-null right side.
        if (a is null) return b is not null;
        // Negating Equals keeps != consistent with Equals, including the case-insensitive
        // comparison it uses.
        return !a.Equals(b);
    }

    /// <summary>
    /// Throws NullReferenceException when currency is null.
    /// </summary>
    public static implicit operator string(SelrerixCurrency currency)
        => currency._iso3Code;

    /// <summary>
    /// Goes through the constructor, so a bad string throws ArgumentException at the conversion
    /// site.
    /// </summary>
    public static implicit operator SelrerixCurrency(string iso3Code)
        => new SelrerixCurrency(iso3Code);


    /// <summary>
    /// Holds one row of the lookup table. The Iso3 property also serves as the dictionary key, so
    /// its casing and uniqueness matter more than those of the other two fields.
    /// </summary>
    private class CurrencyInfo
    {
        /// <summary>
        /// Returned by the Name property when the code has a row in the table.
        /// </summary>
        public string Name { get; set; }
        public string Iso3 { get; set; }
        /// <summary>
        /// Returned by the Sign property; several currencies share a sign, such as "$", so a sign
        /// cannot be used to find a code.
        /// </summary>
        public string Sign { get; set; }
    }
}

/// <summary>
/// Lets binders and serializers that use TypeDescriptor turn strings into currencies and back.
/// </summary>
public class SelrerixCurrencyTypeConverter : TypeConverter
{
    /// <summary>
    /// Declares string as the one source type this converter handles itself, matching the check in
    /// ConvertFrom.
    /// </summary>
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
        // Any string is accepted at this stage; whether it is a valid code is only decided when
        // ConvertFrom calls the constructor.
        if (sourceType == typeof(string)) return true;

        // Other source types go to the base converter, so they are only convertible if the base
        // converter supports them.
        return base.CanConvertFrom(context, sourceType);
    }

    /// <summary>
    /// Declares string as the one target type handled here, matching the check in ConvertTo.
    /// </summary>
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
        // Conversion to string never fails for a currency value, since it only reads the stored
        // code.
        if (destinationType == typeof(string)) return true;

        // Other target types go to the base converter, which decides whether they are supported.
        return base.CanConvertTo(context, destinationType);
    }

    /// <summary>
    /// The cast in this method invokes the implicit string operator, so "gbp" converts to a
    /// currency whose code is "GBP". The culture argument is ignored, because the constructor
    /// upper-cases with the invariant culture.
    /// </summary>
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        // Invalid codes throw ArgumentException from the constructor rather than falling through
        // to the base converter.
        if ((value != null) && (value is string iso3Code))
            return (SelrerixCurrency)iso3Code;

        // Values that are not strings, null included, reach the base TypeConverter, which throws
        // NotSupportedException for sources it cannot handle.
        return base.ConvertFrom(context, culture, value);
    }

    /// <summary>
    /// The result is the stored upper-case code, so converting from a string and back gives a
    /// normalized form, for example "cad" to "CAD".
    /// </summary>
    public override object ConvertTo(ITypeDescriptorContext context,
                                     CultureInfo culture,
                                     object value,
                                     Type destinationType)
    {
        // Both conditions must hold; a currency requested as some other type, or a non-currency
        // requested as a string, takes the base path below.
        if ((destinationType == typeof(string)) && (value is SelrerixCurrency currency))
            return (string)currency;

        // Falls back to the base converter for any case not handled above, so no exception comes
        // from this class itself on that path.
        return base.ConvertTo(context, culture, value, destinationType);
    }
}

// ReSharper disable InconsistentNaming

using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt;

/// <summary>
/// Currencies numbered from 1, each with a Display symbol, an ISO 4217 alpha-3 code through
/// CurrencyIsoCode, and a Description name. default(Currency) is 0 and matches none of them.
/// </summary>
public enum Currency
{
    [Display(Name = "€")] [CurrencyIsoCode(Iso4217Alpha3 = "EUR")] [Description("Euro")]
    Euro = 1,

    [Display(Name = "$")] [CurrencyIsoCode(Iso4217Alpha3 = "USD")] [Description("US Dollar")]
    UsDollar = 2,

    /// <summary>
    /// Its ISO code RUB equals CoreConstants.RussianRubleIsoCode.
    /// </summary>
    [Display(Name = "₽")] [CurrencyIsoCode(Iso4217Alpha3 = "RUB")] [Description("Russian Ruble")]
    RuRuble = 3,

    [Display(Name = "£")] [CurrencyIsoCode(Iso4217Alpha3 = "GBP")] [Description("British Pound")]
    GbPound = 4,

    /// <summary>
    /// C$ and A$ keep these dollars apart from the plain $ used by UsDollar.
    /// </summary>
    [Display(Name = "C$")] [CurrencyIsoCode(Iso4217Alpha3 = "CAD")] [Description("Canadian Dollar")]
    CanadianDollar = 5,

    [Display(Name = "R")] [CurrencyIsoCode(Iso4217Alpha3 = "ZAR")] [Description("South African Rand")]
    SaRand = 6,

    [Display(Name = "A$")] [CurrencyIsoCode(Iso4217Alpha3 = "AUD")] [Description("Australian Dollar")]
    AuDollar = 7
}

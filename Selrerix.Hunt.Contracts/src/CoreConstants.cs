/*
 * Shared constants: a currency code, a date pattern giving the day without a leading zero, the
 * abbreviated month and a four-digit year, and authentication provider names.
 */
namespace Selrerix.Hunt;

public static class CoreConstants
{
    public const string RussianRubleIsoCode = "RUB";

    public const string ShortHumanReadableDateFormat = "d MMM yyyy";

    // Authentication providers
    public const string SelrerixAuthenticationType = "TorroTix";

    public const string GoogleAuthenticationType = "Google";

    public const string FacebookAuthenticationType = "Facebook";

    public const string AppleAuthenticationType = "Apple";
}

/*
 * Gets the currency of the device's default locale, and returns null instead of throwing when that
 * lookup fails.
 */
using Java.Util;

namespace Selrerix.Mobile.Droid.Infrastructure
{
    public static class CurrencyHelper
    {
        public static Currency LocaleCurrency
        {
            get
            {
                try
                {
                    return Currency.GetInstance(Locale.Default);
                }
                catch
                {
                    return null;
                }
            }
        }
    }
}

/*
 * Current currency, plus a locale currency that may be null.
 */
using Selrerix.Mobile.Services;

namespace Selrerix.Hunt.Services
{
    public interface ICurrencyService
    {
        Currency CurrentCurrency { get; }

        Currency? LocaleCurrency { get; }
    }
}

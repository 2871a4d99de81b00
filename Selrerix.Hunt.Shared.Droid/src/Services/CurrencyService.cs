/*
 * Android currency service that supplies the device locale's currency code to the shared base, or
 * null when CurrencyHelper reports no locale currency.
 */
using Selrerix.Hunt.Services;
using Selrerix.Mobile.Droid.Infrastructure;
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.Shared.Droid.Services;

public class CurrencyService : CurrencyServiceBase
{
    public CurrencyService(ISettingsService settingsService, IMvxMessenger messenger) : base(settingsService, messenger)
    {
    }

    protected override string LocaleCurrencyCode => CurrencyHelper.LocaleCurrency?.CurrencyCode;
}

/*
 * Resolves the active currency on every read: the user's selected currency first, then the
 * currency parsed from the subclass's locale code, and finally US dollar. From construction it
 * listens to settings changes and publishes CurrencyChangedEvent with the freshly resolved
 * currency whenever SelectedCurrency changes. Nothing is cached between reads.
 */
using Selrerix.Hunt.DomainEvents;
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.Services;

public abstract class CurrencyServiceBase : ICurrencyService
{
    private readonly ISettingsService _settingsService;
    private readonly IMvxMessenger _messenger;

    public CurrencyServiceBase(ISettingsService settingsService, IMvxMessenger messenger)
    {
        _settingsService = settingsService;
        // The handler is attached here and never detached in this class.
        _settingsService.PropertyChanged += OnSettingsServicePropertyChanged;
        _messenger = messenger;
    }

    #region ICurrencyService
    /// <inheritdoc />
    public Currency CurrentCurrency => GetSelectedCurrencyOrDefault();

    /// <inheritdoc />
    public Currency? LocaleCurrency => GeLocaleCurrencyOrNull();
    #endregion

    protected abstract string LocaleCurrencyCode { get; }

    private Currency GetSelectedCurrencyOrDefault()
    {
        return _settingsService.SelectedCurrency ?? LocaleCurrency ?? Currency.UsDollar;
    }

    private Currency? GeLocaleCurrencyOrNull()
    {
        // A null result lets GetSelectedCurrencyOrDefault fall through to US dollar.
        return CurrencyExtensions.ParseCurrencyIso4217Alpha3Code(LocaleCurrencyCode);
    }

    private void OnSettingsServicePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // nameof yields "SelectedCurrency", so only that setting's changes raise the event,
        // carrying the value CurrentCurrency resolves to at that moment.
        if (e.PropertyName == nameof(_settingsService.SelectedCurrency))
            _messenger.Publish(new CurrencyChangedEvent(this, CurrentCurrency));
    }
}

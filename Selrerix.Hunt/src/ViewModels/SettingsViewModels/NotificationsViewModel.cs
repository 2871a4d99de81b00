/*
 * Shows email and push switches for calendar reminders and for booking updates, fills them from
 * the stored preferences and saves their states back through the account service. Initialize first
 * builds the item list, which assigns the four switch fields, and only then loads preferences that
 * write into those fields. Saving sends the four switch states and closes the page, but does
 * nothing until preferences have been loaded.
 */
using Selrerix.Hunt.Commands.Outfitters.Outfitter;
using System.Collections.Generic;
using System.Threading.Tasks;
using Humanizer;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.SettingsViewModels;

public class NotificationsViewModel : PageViewModel
{
    /// <summary>
    /// Stays null until loading finishes, and Save treats null as "not loaded yet".
    /// </summary>
    private GetNotificationPreferencesResponse _preferences;
    private SettingsItemSwitchViewModel _calendarEmailField;
    private SettingsItemSwitchViewModel _calendarPushField;
    private SettingsItemSwitchViewModel _bookingEmailField;
    private SettingsItemSwitchViewModel _bookingPushField;
    private readonly IAccountService _accountService;

    public MvxObservableCollection<SettingsItemViewModel> SettingFields { get; } = new MvxObservableCollection<SettingsItemViewModel>();
    
    public NotificationsViewModel(IAccountService accountService)
    {
        _accountService = accountService;
        
        SaveCommand = CreateLongOperationCommand(nameof(SaveCommand), Save, "Saving...");
    }

    public override Task Initialize()
    {
        UpdateFields();

        ExceptionGuardedCall(UpdateNotificationPreferences);
        
        return base.Initialize();
    }
    
    public IMvxAsyncCommand SaveCommand { get; private set; }
    public async Task Save()
    {
        // Until the switches are filled from the server, their states do not reflect stored
        // settings, so nothing is sent and the page stays open.
        if (_preferences == null)
            return;
            
        var request = new UpdateNotificationPreferencesRequest
        {
            CalendarEmails = _calendarEmailField.Enabled,
            CalendarPushNotifications = _calendarPushField.Enabled,
            BookingEmails = _bookingEmailField.Enabled,
            BookingPushNotifications = _bookingPushField.Enabled
        };
            
        // The page closes only after the update call completes.
        await _accountService.UpdateOutfitterNotificationPreferences(request);

        await NavigationService.Close(this);
    }

    private void UpdateFields()
    {
        // Enumerating GetFields here is what assigns the switch fields, because the assignments
        // sit inside the iterator.
        SettingFields.SwitchTo(GetFields());
    }

    private async Task UpdateNotificationPreferences()
    {
        _preferences = await _accountService.GetOutfitterNotificationPreferences();

        _calendarEmailField.Enabled = _preferences.CalendarEmails;
        // A preference marked permanent keeps its shown value but cannot be toggled. For example,
        // CalendarEmailsPermanent set to true disables interaction with the calendar email switch.
        _calendarEmailField.InteractionEnabled = !_preferences.CalendarEmailsPermanent;
        _calendarPushField.Enabled = _preferences.CalendarPushNotifications;
        _calendarPushField.InteractionEnabled = !_preferences.CalendarPushNotificationsPermanent;
        _bookingEmailField.Enabled = _preferences.BookingEmails;
        _bookingEmailField.InteractionEnabled = !_preferences.BookingEmailsPermanent;
        _bookingPushField.Enabled = _preferences.BookingPushNotifications;
        _bookingPushField.InteractionEnabled = !_preferences.BookingPushNotificationsPermanent;
    }

    /// <summary>
    /// Yields a category header, an email switch, a push switch and a hint for each group, eight
    /// items in order.
    /// </summary>
    private IEnumerable<SettingsItemViewModel> GetFields()
    {
        yield return new SettingsItemCategoryViewModel("Calendar reminders");
        yield return _calendarEmailField = new SettingsItemSwitchViewModel("Email");
        yield return _calendarPushField = new SettingsItemSwitchViewModel("Push");
        yield return new SettingsItemHintViewModel("Receive reminders to update your availability in the calendar and to avoid overbooking. Calendar reminders are required when instant booking is turned on any of your hunts.");

        yield return new SettingsItemCategoryViewModel("Booking updates");
        yield return _bookingEmailField = new SettingsItemSwitchViewModel("Email");
        yield return _bookingPushField = new SettingsItemSwitchViewModel("Push");
        yield return new SettingsItemHintViewModel("Receive notifications about your bookings and booking requests. Booking notifications can be uneditable as they are crucial for the booking process.");
    }
}

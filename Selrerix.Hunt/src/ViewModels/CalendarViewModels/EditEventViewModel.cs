/*
 * Drives a form page for creating, editing or deleting one calendar event on a territory, either a
 * date block or an external booking. Prepare stores the navigation request, then Initialize loads
 * currencies, sets the header texts and builds the field list, after which an existing event is
 * loaded into those fields from cache and then fresh data. The fields live in the Fields
 * collection and are looked up by field type through GetField, both when filling them and when
 * Save reads them back. Changing EventType rebuilds the field list, and date callbacks keep the
 * start and end limits consistent with each other.
 */
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Commands.Hunts.Outfitter;
using Selrerix.Hunt.Domain.Calendar;
using Selrerix.Hunt.Dto.Calendar;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Mobile.Infrastructure;
using Selrerix.Mobile.Services;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Timer = Selrerix.Mobile.Infrastructure.Timer;

namespace Selrerix.Hunt.ViewModels.CalendarViewModels
{
    public class EditEventViewModel : PageViewModel<EditEventViewRequest>
    {
        /// <summary>
        /// Territory the event belongs to; it is sent with every create or update call and used to
        /// query its hunts.
        /// </summary>
        private int _territoryId;
        private string _territoryName;
        /// <summary>
        /// Decides which field set UpdateFields builds and which branch Save takes; set from the
        /// request and again by the EventType setter.
        /// </summary>
        private CalendarEventEditType _editType;
        /// <summary>
        /// Null means a new event is being created; a value switches Save to update calls and makes
        /// UpdateEvent load that event.
        /// </summary>
        private int? _calendarEventId;
        private Commands.Calendar.Outfitter.GetEventResponse _calendarEvent;
        /// <summary>
        /// Holds the delayed progress indicator for the current UpdateEvent call so its finally
        /// block can cancel it.
        /// </summary>
        private Timer _calendarUpdatetimer;
        /// <summary>
        /// Optional date from the request, used to preset the start field and as the end field's
        /// minimum whenever fields are built.
        /// </summary>
        private DateTime? _startDate;

        private Currency[] _currencies;
        private Currency _defaultCurrency;
        /// <summary>
        /// Last loaded hunt list; kept so a rebuilt external booking form can offer hunts without
        /// loading them again.
        /// </summary>
        private GetHuntsResponse _hunts;

        private readonly ITerritoriesService _territoriesService;
        private readonly ICalendarService _calendarService;
        private readonly ISettingsService _settingsService;
        private readonly ICurrencyService _currencyService;

        /// <summary>
        /// Ordered form rows bound to the view; each has a distinct field type that GetField uses
        /// as its key.
        /// </summary>
        public MvxObservableCollection<EditEventItemViewModel> Fields { get; } = new MvxObservableCollection<EditEventItemViewModel>();

        public EditEventViewModel(ITerritoriesService territoriesService, ICalendarService calendarService,
            ISettingsService settingsService, ICurrencyService currencyService)
        {
            _territoriesService = territoriesService;
            _calendarService = calendarService;
            _settingsService = settingsService;
            _currencyService = currencyService;

            // Save runs as a long operation with its own progress text, while Delete shows its own
            // progress and Close shows none.
            SaveCommand = CreateLongOperationCommand(nameof(SaveCommand), Save, "Saving event...");

            DeleteCommand = CreateAsyncCommand(nameof(DeleteCommand), Delete);

            CloseCommand = CreateAsyncCommand(nameof(CloseCommand), Close);
        }

        private string _title;
        /// <summary>
        /// Header text, only set when an existing event is edited.
        /// </summary>
        public string Title
        {
            get => _title;
            private set => SetProperty(ref _title, value);
        }

        private string _description;
        /// <summary>
        /// Intro text, only set when a new event is created; it is the counterpart of Title.
        /// </summary>
        public string Description
        {
            get => _description;
            private set => SetProperty(ref _description, value);
        }

        private int _eventType;
        /// <summary>
        /// Holds the integer value of CalendarEventEditType so the view can bind to it.
        /// </summary>
        public int EventType
        {
            get => _eventType;
            set
            {
                // Only a real change rebuilds the form, because UpdateFields replaces every row
                // with new, empty view models and values already entered are lost.
                if (SetProperty(ref _eventType, value))
                {
                    _editType = (CalendarEventEditType)value;
                    UpdaeDescription();
                    UpdateFields();
                }
            }
        }

        /// <summary>
        /// Lets the view tell edit mode from create mode, for example to show the delete action.
        /// </summary>
        bool _isUpdateEvent;
        public bool IsUpdateEvent
        {
            get => _isUpdateEvent;
            private set => SetProperty(ref _isUpdateEvent, value);
        }

        public override void Prepare(EditEventViewRequest parameter)
        {
            base.Prepare(parameter);

            _territoryId = parameter.TerritoryId;
            _territoryName = parameter.TerritoryName;
            // A missing edit type falls back to the enum value 0.
            _editType = parameter.CalendarEventEditType ?? 0;
            _calendarEventId = parameter.CalendarEventId;
            _startDate = parameter.StartDate;
        }

        public override Task Initialize()
        {
            // Currencies must be loaded before UpdateFields, because the external booking form
            // reads _currencies and _defaultCurrency when it builds the currency row.
            UpdateCurrency();
            UpdateEditState();
            UpdaeDescription();
            UpdateFields();

            // Event loading is wrapped in ExceptionGuardedCall, and the fields it fills must
            // already exist, so it comes after UpdateFields.
            ExceptionGuardedCall(InitializeEvent);

            return base.Initialize();
        }

        #region Save
        public IMvxAsyncCommand SaveCommand { get; private set; }
        /// <summary>
        /// Checks the fields in order and stops at the first invalid one with an error message; on
        /// success it creates or updates the event and closes the page.
        /// </summary>
        private async Task Save()
        {
            // Time parts are dropped, so only calendar days are saved.
            var startDate = GetField<EditEventDateItemViewModel>(CalendarEventEditFieldType.StartDate)
                .SelectedDate?.Date;
            if (startDate is null)
            {
                UserInteraction.ShowError("Please select at least start date");
                return;
            }

            var endDate = GetField<EditEventDateItemViewModel>(CalendarEventEditFieldType.EndDate)
                .SelectedDate?.Date;
            // A missing end date makes a one-day event: start 5 March with no end saves 5 March to
            // 5 March.
            if (endDate is null) endDate = startDate.Value;

            if (_editType == CalendarEventEditType.Block)
            {
                var title = GetField<EditEventTextItemViewModel>(CalendarEventEditFieldType.Title).Text;
                if (title.IsEmpty())
                {
                    UserInteraction.ShowError("Please give a name to your block");
                    return;
                }

                // Blocks send no hunt and no booking details; the title is the only extra data.
                if (_calendarEventId.HasValue)
                    await _calendarService.UpdateCalendarEvent(_calendarEventId.Value, title, startDate.Value, endDate.Value,
                        _territoryId, CalendarLockType.Block, null, null);
                else
                    await _calendarService.CreateCalendarEvent(title, startDate.Value, endDate.Value, _territoryId,
                        CalendarLockType.Block, null, null);
            }
            else if (_editType == CalendarEventEditType.ExternalBooking)
            {
                var tourId = GetField<EditEventSelectorSwitchItemViewModel<GetHuntsResponse.HuntDto>>(CalendarEventEditFieldType.Hunt).SelectedItem?.Id;
                var blockTerritory = GetField<EditEventSelectorSwitchItemViewModel<GetHuntsResponse.HuntDto>>(CalendarEventEditFieldType.Hunt).SwitchEnabled;
                // The switch wins over the hunt: switch on gives Block, switch off with a hunt
                // gives ExternalBooking, switch off with no hunt gives None.
                var lockType = blockTerritory ? CalendarLockType.Block : (tourId.HasValue ? CalendarLockType.ExternalBooking : CalendarLockType.None);

                var customersCount = GetField<EditEventTextItemViewModel>(CalendarEventEditFieldType.NumberOfGuests).Text;
                // Empty or non-numeric text such as "ten" fails parsing, so a guest count is
                // required.
                if (!int.TryParse(customersCount, out var customersCountNumber))
                {
                    UserInteraction.ShowError("Please fill in valid customers count");
                    return;
                }

                var contactName = GetField<EditEventTextItemViewModel>(CalendarEventEditFieldType.ContactName).Text;
                if (contactName.IsEmpty())
                {
                    UserInteraction.ShowError("Please fill in customer's contact name");
                    return;
                }

                var contactNumber = GetField<EditEventTextItemViewModel>(CalendarEventEditFieldType.ContactCellNumber).Text;
                var currency = GetField<EditEventSelectorItemViewModel<Currency?>>(CalendarEventEditFieldType.Currency).SelectedItem;
                var amountOutstanding = GetField<EditEventTextItemViewModel>(CalendarEventEditFieldType.AmountOutstanding).Text;
                // An empty amount is allowed and saved as null; "12.50" passes, "abc" stops the
                // save. Parsing uses the current culture.
                if (!amountOutstanding.IsEmpty() && !decimal.TryParse(amountOutstanding, out var amountOutstandingDecimal))
                {
                    UserInteraction.ShowError("Please fill in valid amount outstanding");
                    return;
                }

                var notes = GetField<EditEventTextItemViewModel>(CalendarEventEditFieldType.Notes).Text;

                // The amount is parsed again here because the value from TryParse is out of scope;
                // it already passed the check above.
                var externalBookingDetails = new ExternalBookingDetailsDto
                {
                    CustomersCount = customersCountNumber,
                    ContactName = contactName,
                    ContactPhoneNumber = contactNumber,
                    Currency = currency ?? _defaultCurrency,
                    IsDepositPaid = false,
                    RemainingAmount = !amountOutstanding.IsEmpty() ? decimal.Parse(amountOutstanding) : null,
                    Notes = notes
                };

                if (_calendarEventId.HasValue)
                {
                    // External bookings send no name; the booking details carry the descriptive
                    // data.
                    await _calendarService.UpdateCalendarEvent(_calendarEventId.Value, null,
                        startDate.Value, endDate.Value, _territoryId, lockType, tourId, externalBookingDetails);
                }
                else
                {
                    await _calendarService.CreateCalendarEvent(null, startDate.Value, endDate.Value,
                        _territoryId, lockType, tourId, externalBookingDetails);
                }
            }

            // Reached after either branch; an edit type that is neither block nor external booking
            // saves nothing and only closes.
            await Close();
        }
        #endregion

        #region Delete
        public IMvxAsyncCommand DeleteCommand { get; private set; }
        /// <summary>
        /// Needs a user confirmation; the progress indicator is stopped in finally whether deletion
        /// succeeds or throws.
        /// </summary>
        private async Task Delete()
        {
            var delete = await UserInteraction.ShowContinue("Delete calendar event", "Are you sure you want to delete this event?", "Delete", "Cancel", true);
            if (delete)
            {
                UserInteraction.StartProgress("Deleting event...");

                try
                {
                    // Expects an existing event id, as in edit mode.
                    await _calendarService.DeleteCalendarEvent(_calendarEventId.Value);

                    await Close();
                }
                finally
                {
                    UserInteraction.StopProgress();
                }
            }
        }
        #endregion

        #region Close
        public IMvxAsyncCommand CloseCommand { get; private set; }
        private async Task Close()
        {
            await NavigationService.Close(this);
        }
        #endregion

        /// <summary>
        /// Lists every Currency enum value for the selector and takes the service's current
        /// currency as the preselected default.
        /// </summary>
        private void UpdateCurrency()
        {
            _currencies = EnumHelpers.Enum<Currency>.GetValues().ToArray();
            _defaultCurrency = _currencyService.CurrentCurrency;
        }

        private void UpdateEditState()
        {
            IsUpdateEvent = _calendarEventId.HasValue;
            Title = _calendarEventId.HasValue
                ? _editType == CalendarEventEditType.Block ? "Select dates to block" : "Your external booking"
                : null;
        }

        private void UpdaeDescription()
        {
            Description = !_calendarEventId.HasValue
                ? _editType == CalendarEventEditType.Block
                    ? $"Choose dates when {_territoryName} is not available for hunting."
                    : "Add details of your external booking."
                : null;
        }

        /// <summary>
        /// Builds a fresh set of rows for the current edit type; block gets start, end and name,
        /// external booking adds hunt, guests, contact, currency, amount and notes.
        /// </summary>
        private void UpdateFields()
        {
            EditEventItemViewModel[] itemsArray = null;

            if (_editType == CalendarEventEditType.Block)
            {
                itemsArray = new EditEventItemViewModel[]
                {
                    new EditEventDateItemViewModel(CalendarEventEditFieldType.StartDate, "Start day*", "Select start day", "Select start day", SelectDate, OnStartDateChanged)
                    {
                        SelectedDate = _startDate
                    },
                    new EditEventDateItemViewModel(CalendarEventEditFieldType.EndDate, "End day", "Select end day", "Select end day", SelectDate, OnEndDateChanged)
                    {
                        MinDate = _startDate
                    },
                    new EditEventTextItemViewModel(CalendarEventEditFieldType.Title, InputContentType.Text, "Block name*", "Give a name"),
                };
            }
            else if (_editType == CalendarEventEditType.ExternalBooking)
            {
                itemsArray = new EditEventItemViewModel[]
                {
                    new EditEventSelectorSwitchItemViewModel<GetHuntsResponse.HuntDto>(CalendarEventEditFieldType.Hunt, "Hunt", "Select hunt",
                        SelectHunt, "Select hunt", _hunts?.Items?.ToArray(), s => s?.Name, "Block territory", "Other hunts can be booked for these dates.", "The whole territory is unavailable for these dates."),
                    new EditEventDateItemViewModel(CalendarEventEditFieldType.StartDate, "Start day*", "Select start day", "Select start day", SelectDate, OnStartDateChanged)
                    {
                        SelectedDate = _startDate
                    },
                    new EditEventDateItemViewModel(CalendarEventEditFieldType.EndDate, "End day", "Select end day", "Select end day", SelectDate, OnEndDateChanged)
                    {
                        MinDate = _startDate
                    },
                    new EditEventTextItemViewModel(CalendarEventEditFieldType.NumberOfGuests, InputContentType.Number, "Number of guests*", "Enter guests number"),
                    new EditEventTextItemViewModel(CalendarEventEditFieldType.ContactName, InputContentType.Name, "Contact name*", "Enter primary contact name"),
                    new EditEventTextItemViewModel(CalendarEventEditFieldType.ContactCellNumber, InputContentType.Phone, "Contact cell number", "Enter cell phone number"),
                    new EditEventSelectorItemViewModel<Currency?>(CalendarEventEditFieldType.Currency, "Currency*", "Select currency",
                        SelectItem, "Select currency", _currencies.OfType<Currency?>().ToArray(), item => item?.GetIso4217Alpha3Code())
                    {
                        SelectedItem = _defaultCurrency
                    },
                    new EditEventTextItemViewModel(CalendarEventEditFieldType.AmountOutstanding, InputContentType.Decimal, "Amount outstanding", "Enter outstanding amount"),
                    new EditEventTextItemViewModel(CalendarEventEditFieldType.Notes, InputContentType.Text, "Notes including client requests", "Enter your notes"),
                };
            }

            Fields.ReplaceWith(itemsArray);
        }

        /// <summary>
        /// Cached data fills the form quickly, then the fresh read overwrites it with the server's
        /// current values.
        /// </summary>
        private async Task InitializeEvent()
        {
            await UpdateEvent(DataReadMode.Cache);
            await UpdateEvent(DataReadMode.Fresh);
        }

        /// <summary>
        /// Loads one event and copies its values into the current rows; it does nothing for a new
        /// event.
        /// </summary>
        private async Task UpdateEvent(DataReadMode readMode)
        {
            if (!_calendarEventId.HasValue) return;

            // Progress is only shown if loading takes longer than the scheduled delay, which
            // spares fast cache reads from a flashing indicator.
            _calendarUpdatetimer = Timer.SheduleAction(() => UserInteraction.StartProgress("Loading event..."), 300);

            try
            {
                _calendarEvent = await _calendarService.GetCalendarEvent(readMode, _calendarEventId.Value);
                // A cache miss is not an error; the fresh read that follows supplies the data.
                if (_calendarEvent is null && readMode == DataReadMode.Cache) return;

                // Hunts are loaded before the hunt row is filled so the saved hunt can be matched
                // in the selection list.
                if (_calendarEvent?.HuntId.HasValue == true) await UpdateHunts(readMode);

                var startDateField = GetField<EditEventDateItemViewModel>(CalendarEventEditFieldType.StartDate);
                startDateField.SelectedDate = _calendarEvent.From;
                // Start and end limit each other, keeping the user from choosing an end before the
                // start.
                startDateField.MaxDate = _calendarEvent.To;
                var endDateField = GetField<EditEventDateItemViewModel>(CalendarEventEditFieldType.EndDate);
                endDateField.SelectedDate = _calendarEvent.To;
                endDateField.MinDate = _calendarEvent.From;

                if(_editType == CalendarEventEditType.Block)
                {
                    var titleField = GetField<EditEventTextItemViewModel>(CalendarEventEditFieldType.Title);
                    titleField.Text = _calendarEvent.Name;
                }
                else
                {
                    var huntField = GetField<EditEventSelectorSwitchItemViewModel<GetHuntsResponse.HuntDto>>(CalendarEventEditFieldType.Hunt);
                    huntField.SelectedItem = huntField.SelectionItems?.FirstOrDefault(
                        x => x.Id == _calendarEvent.HuntId.GetValueOrDefault() && _calendarEvent.HuntId.HasValue);
                    huntField.SwitchEnabled = _calendarEvent.BlockingType == CalendarLockType.Block;

                    var guestsCountField = GetField<EditEventTextItemViewModel>(CalendarEventEditFieldType.NumberOfGuests);
                    // A count of zero is shown as an empty field instead of "0".
                    guestsCountField.Text = _calendarEvent.ExternalBooking.CustomersCount > 0
                        ? _calendarEvent.ExternalBooking.CustomersCount.ToString()
                        : null;

                    var primaryContactName = GetField<EditEventTextItemViewModel>(CalendarEventEditFieldType.ContactName);
                    primaryContactName.Text = _calendarEvent.ExternalBooking.ContactName;

                    var contactPhoneNumber = GetField<EditEventTextItemViewModel>(CalendarEventEditFieldType.ContactCellNumber);
                    contactPhoneNumber.Text = _calendarEvent.ExternalBooking.ContactPhoneNumber;

                    var currencyField = GetField<EditEventSelectorItemViewModel<Currency?>>(CalendarEventEditFieldType.Currency);
                    currencyField.SelectedItem = _calendarEvent.ExternalBooking.Currency;

                    var amountOutstandingField = GetField<EditEventTextItemViewModel>(CalendarEventEditFieldType.AmountOutstanding);
                    amountOutstandingField.Text = _calendarEvent.ExternalBooking.RemainingAmount?.ToString();

                    var notesField = GetField<EditEventTextItemViewModel>(CalendarEventEditFieldType.Notes);
                    notesField.Text = _calendarEvent.ExternalBooking.Notes;
                }
            }
            finally
            {
                // Only the call that created the timer cleans it up; the field is cleared so a
                // later call starts from scratch.
                if (_calendarUpdatetimer is not null)
                {
                    _calendarUpdatetimer.Dispose();
                    _calendarUpdatetimer = null;
                    UserInteraction.StopProgress();
                }
            }
        }

        private async Task UpdateHunts(DataReadMode readMode)
        {
            // Asks for page 0 with int.MaxValue as size to get every hunt of the territory in one
            // call.
            _hunts = await _territoriesService.GetHunts(
                readMode,
                0,
                int.MaxValue,
                _territoryId,
                null);

            // The pattern check skips the update when the form has no hunt row, as in block mode.
            if (Fields.FirstOrDefault(x => x.FieldType == CalendarEventEditFieldType.Hunt)
                is EditEventSelectorSwitchItemViewModel<GetHuntsResponse.HuntDto> huntsField)
            {
                // Replaces the row's choices; its current selection is not touched here.
                huntsField.SelectionItems = _hunts.Items?.ToArray();
            }
        }

        /// <summary>
        /// Returns null when no row has that field type or the row is of another class, so callers
        /// that may run in either mode check for null.
        /// </summary>
        private TField GetField<TField>(CalendarEventEditFieldType type) where TField : EditEventItemViewModel
        {
            return Fields.FirstOrDefault(x => x.FieldType == type) as TField;
        }

        /// <summary>
        /// Passes the row's current limits so the picker only offers dates in range; a cancelled
        /// picker leaves the value unchanged.
        /// </summary>
        private async Task SelectDate(EditEventDateItemViewModel item)
        {
            var selectedDate = await UserInteraction.SelectDate(item.SelectionHint, item.SelectedDate, item.MinDate, item.MaxDate);
            if (selectedDate.HasValue) item.SelectedDate = selectedDate.Value;
        }

        /// <summary>
        /// Keeps the end date from being picked before the new start; a null start clears the
        /// limit.
        /// </summary>
        private void OnStartDateChanged(DateTime? date)
        {
            var endDateItem = GetField<EditEventDateItemViewModel>(CalendarEventEditFieldType.EndDate);
            if (endDateItem is not null) endDateItem.MinDate = date;
        }

        /// <summary>
        /// Mirror of OnStartDateChanged: the start cannot be picked after the chosen end.
        /// </summary>
        private void OnEndDateChanged(DateTime? date)
        {
            var startDateItem = GetField<EditEventDateItemViewModel>(CalendarEventEditFieldType.StartDate);
            if (startDateItem is not null) startDateItem.MaxDate = date;
        }

        /// <summary>
        /// Loads hunts on first use when the row has none, then checks again because the load may
        /// return nothing or fail inside ExceptionGuardedCall.
        /// </summary>
        private async Task SelectHunt(EditEventSelectorSwitchItemViewModel<GetHuntsResponse.HuntDto> item)
        {
            if (item.SelectionItems.IsEmpty())
            {
                UserInteraction.StartProgress("Getting hunts...");
                await ExceptionGuardedCall(() => UpdateHunts(DataReadMode.Fresh));
                UserInteraction.StopProgress();
            }

            if (item.SelectionItems.IsEmpty())
            {
                UserInteraction.ShowInfo("No hunts avalible");
                return;
            }

            // A null result means the user dismissed the list, so the current selection is kept.
            var selectedItem = await UserInteraction.SelectItemFromSmallList(item.SelectionItems, item.SelectedItem, item.SelectionHint, item.ItemTitleFunc);
            if (selectedItem != null) item.SelectedItem = selectedItem;
        }

        /// <summary>
        /// Shared by plain selector rows such as currency; with a nullable item type, picking
        /// nothing also leaves the selection as it was.
        /// </summary>
        private async Task SelectItem<TItem>(EditEventSelectorItemViewModel<TItem> item)
        {
            var selectedItem = await UserInteraction.SelectItemFromSmallList(item.SelectionItems, item.SelectedItem, item.SelectionHint, item.ItemTitleFunc);
            if (selectedItem != null) item.SelectedItem = selectedItem;
        }
    }
}

/*
 * Drives a hunt price calculator page. It holds the visitor's choices (dates, hunters, guests,
 * accommodation, package count and species counts), packs them into BookingParameters and asks
 * IHuntsService for a HuntPrice, whose figures it turns into fee, total and hint texts for
 * binding. Prepare must run first, because it stores HuntDetails and builds MenuItems, and later
 * steps read both. Initialize then loads the starting choices while calculation is switched off,
 * and afterwards requests the first price. After that, each command or setter that changes a
 * choice executes TriggerCalculationCommand, and each result goes through UpdatePrice, which
 * raises PriceChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Selrerix.Domain;
using Selrerix.EnumHelpers;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Mobile.Infrastructure;
using Humanizer;
using Microsoft.Extensions.Logging;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Timer = Selrerix.Mobile.Infrastructure.Timer;

namespace Selrerix.Hunt.ViewModels.HuntPriceCalculatorViewModels
{
    /// <summary>
    /// The menu items built in CreateMenu receive this instance as their parent, so they can read
    /// and change its state.
    /// </summary>
    public class HuntPriceCalculatorViewModel : PageViewModel<HuntPriceCalculatorViewRequest>
    {
        /// <summary>
        /// Gate checked by TriggerCalculation. UpdatePriceParameters clears it while it assigns the
        /// starting values, so setters that execute TriggerCalculationCommand do not send requests
        /// for half-filled parameters.
        /// </summary>
        private bool _canCalculate;
        /// <summary>
        /// Scheduled when the view appears and disposed once the first price calculation ends. If
        /// it fires before any price has arrived, it switches the busy indicator on.
        /// </summary>
        private Timer _calculationTimer;
        private readonly IHuntsService _huntsService;

        /// <summary>
        /// The same value serves as the busy-indicator timer delay and as the delay passed to
        /// DelayedGetPrice.
        /// </summary>
        private const int CalculationTimerDelay = 500;

        private int _duration;
        private string _durationSuggestion;

        private int _chargeableDaysCount;
        private bool _showChargeableDays;

        private DateTime? _arrivalDate;
        private DateTime? _departureDate;
        private bool _packageTour;

        private PriceViewModel _dailyFee;
        private string _dailyFeeDetails;

        private int _huntersCount;
        private int _guestsCount;
        private string _visitors;

        private AccomodationViewModel _selectedAccommodation;
        private bool _hasMultipleAccommodation;
        private VisitorRateViewModel _hunterRateDetails;
        private VisitorRateViewModel _guestRateDetails;

        private PriceViewModel _trophyFee;
        private string _trophyFeeDetails;

        private PriceViewModel _otherFee;
        private string _otherFeeIncludes;

        private int _numberOfPackages;
        private string _totalPriceTitle;
        private string _totalPriceHint;

        private PriceViewModel _totalFee;
        private string _totalFeeSingle;

        private bool _priceCalculating;
        private bool _selectDatesVisible;
        private bool _soldOut;
        private bool _reserveCommandEnabled;

        private string _priceBreakdownTitle;
        private bool _priceBreakdownVisible;
        private bool _priceBreakdownViewVisible;

        private MvxObservableCollection<PricePartViewModel> _menuItems;

        private MvxInteraction _toggleBreakdownInteraction;

        public HuntPriceCalculatorViewModel(IHuntsService huntsService)
        {
            _huntsService = huntsService;

            SelectArrivalDateCommand = CreateAsyncCommand(nameof(SelectArrivalDateCommand), SelectArrivalDate);
            SelectDepartureDateCommand = CreateAsyncCommand(nameof(SelectDepartureDateCommand), SelectDepartureDate);
            SelectHuntersCountCommand = CreateAsyncCommand(nameof(SelectHuntersCountCommand), SelectHuntersCount);
            SelectGuestsCountCommand = CreateAsyncCommand(nameof(SelectGuestsCountCommand), SelectGuestsCount);
            SelectAccommodationCommand = CreateAsyncCommand(nameof(SelectAccommodationCommand), SelectAccommodation);
            SelectNumberOfPackagesCommand = CreateAsyncCommand(nameof(SelectNumberOfPackagesCommand), SelectNumberOfPackages);

            ToggleBreakdownCommand = CreateCommand(nameof(ToggleBreakdownCommand), ToggleBreakdown);

            ReserveCommand = CreateAsyncCommand(nameof(ReserveCommand), Reserve);

            TriggerCalculationCommand = CreateAsyncCommand(nameof(TriggerCalculationCommand), TriggerCalculation, null, true);
        }

        /// <summary>
        /// Visibility is recomputed on every set, not only on a change. UpdatePrice sets Duration
        /// before ChargeableDaysCount, so the second setter always compares the fresh pair.
        /// </summary>
        public int Duration
        {
            get => _duration;
            set

            {
                SetProperty(ref _duration, value);
                SetChargeableDaysVisibility(Duration, ChargeableDaysCount);
            }
        }

        public string DurationSuggestion
        {
            get => _durationSuggestion;
            set => SetProperty(ref _durationSuggestion, value);
        }

        public int ChargeableDaysCount
        {
            get => _chargeableDaysCount;
            set
            {
                // The days count feeds the daily fee text, so that text and the visitor text are
                // rebuilt here as well.
                SetProperty(ref _chargeableDaysCount, value);

                SetChargeableDaysVisibility(Duration, ChargeableDaysCount);
                SetVisitors(HuntersCount, GuestsCount);
                SetDailyFeeDetails(ChargeableDaysCount, HuntersCount, GuestsCount);
            }
        }

        public bool ShowChargeableDays
        {
            get => _showChargeableDays;
            set => SetProperty(ref _showChargeableDays, value);
        }

        public DateTime? ArrivalDate
        {
            get => _arrivalDate;
            set => SetProperty(ref _arrivalDate, value);
        }

        public DateTime? DepartureDate
        {
            get => _departureDate;
            set => SetProperty(ref _departureDate, value);
        }

        public bool PackageTour
        {
            get => _packageTour;
            set => SetProperty(ref _packageTour, value);
        }

        public PriceViewModel DailyFee
        {
            get => _dailyFee;
            set => SetProperty(ref _dailyFee, value);
        }

        public string DailyFeeDetails
        {
            get => _dailyFeeDetails;
            set => SetProperty(ref _dailyFeeDetails, value);
        }

        public int HuntersCount
        {
            get => _huntersCount;
            set
            {
                // Values outside the allowed total range are dropped silently and the field keeps
                // its previous value. The range reads HuntDetails, so it has to be set before this
                // setter is used.
                if (!GetTotalHuntersRange().Contains(value))
                    return;

                // Only a real change refreshes the texts and starts a recalculation. Assigning the
                // current value does nothing.
                if (SetProperty(ref _huntersCount, value))
                {
                    SetVisitors(HuntersCount, GuestsCount);
                    SetDailyFeeDetails(ChargeableDaysCount, HuntersCount, GuestsCount);

                    TriggerCalculationCommand.Execute();
                }
            }
        }

        public int GuestsCount
        {
            get => _guestsCount;
            set
            {
                // Same rule as for hunters: out-of-range values are ignored, and the range scales
                // with the package count for package tours.
                if (!GetTotalGuestsRange().Contains(value))
                    return;

                if (SetProperty(ref _guestsCount, value))
                {
                    SetVisitors(HuntersCount, GuestsCount);
                    SetDailyFeeDetails(ChargeableDaysCount, HuntersCount, GuestsCount);

                    TriggerCalculationCommand.Execute();
                }
            }
        }
        public string Visitors
        {
            get => _visitors;
            set => SetProperty(ref _visitors, value);
        }

        public AccomodationViewModel SelectedAccommodation
        {
            get => _selectedAccommodation;
            set
            {
                // Rate details are rebuilt from the newly chosen accommodation. A null selection
                // passes null details through to the rate view models.
                if (SetProperty(ref _selectedAccommodation, value))
                {
                    var accommodationDetails = _selectedAccommodation?.AccommodationDetails;

                    SetVisitorRateDetails(HuntDetails, accommodationDetails);

                    TriggerCalculationCommand.Execute();
                }
            }
        }

        public bool HasMultipleAccommodation
        {
            get => _hasMultipleAccommodation;
            set => SetProperty(ref _hasMultipleAccommodation, value);
        }

        public VisitorRateViewModel HunterRateDetails
        {
            get => _hunterRateDetails;
            set => SetProperty(ref _hunterRateDetails, value);
        }

        public VisitorRateViewModel GuestRateDetails
        {
            get => _guestRateDetails;
            set => SetProperty(ref _guestRateDetails, value);
        }

        public PriceViewModel TrophyFee
        {
            get => _trophyFee;
            set => SetProperty(ref _trophyFee, value);
        }

        public string TrophyFeeDetails
        {
            get => _trophyFeeDetails;
            set => SetProperty(ref _trophyFeeDetails, value);
        }

        public PriceViewModel OtherFee
        {
            get => _otherFee;
            set => SetProperty(ref _otherFee, value);
        }

        public string OtherFeeIncludes
        {
            get => _otherFeeIncludes;
            set => SetProperty(ref _otherFeeIncludes, value);
        }

        public int NumberOfPackages
        {
            get => _numberOfPackages;
            set
            {
                // Counts outside the hunt's package minimum and maximum are ignored.
                if (!GetNumberOfPackagesRange().Contains(value))
                    return;

                if (SetProperty(ref _numberOfPackages, value))
                {
                    // For package tours this rescales hunters and guests through their own
                    // setters. Each of those can execute its own recalculation before this one
                    // does.
                    SetVisitorsPackageCount(value);
                    SetFixedTrophyPackageCount(value);

                    TotalPriceTitle = GetTotalPriceTitle(HuntDetails, _numberOfPackages);

                    TriggerCalculationCommand.Execute();
                }
            }
        }

        public string TotalPriceTitle
        {
            get => _totalPriceTitle;
            set => SetProperty(ref _totalPriceTitle, value);
        }

        public string TotalPriceHint
        {
            get => _totalPriceHint;
            set => SetProperty(ref _totalPriceHint, value);
        }

        public PriceViewModel TotalFee
        {
            get => _totalFee;
            set => SetProperty(ref _totalFee, value);
        }

        public string TotalFeeSingle
        {
            get => _totalFeeSingle;
            set => SetProperty(ref _totalFeeSingle, value);
        }

        public bool PriceCalculating
        {
            get => _priceCalculating;
            set => SetProperty(ref _priceCalculating, value);
        }

        public bool SelectDatesVisible
        {
            get => _selectDatesVisible;
            set => SetProperty(ref _selectDatesVisible, value);
        }

        public bool SoldOut
        {
            get => _soldOut;
            set => SetProperty(ref _soldOut, value);
        }

        public bool ReserveCommandEnabled
        {
            get => _reserveCommandEnabled;
            set => SetProperty(ref _reserveCommandEnabled, value);
        }

        public string PriceBreakdownTitle
        {
            get => _priceBreakdownTitle;
            set => SetProperty(ref _priceBreakdownTitle, value);
        }

        public bool PriceBreakdownVisible
        {
            get => _priceBreakdownVisible;
            set => SetProperty(ref _priceBreakdownVisible, value);
        }

        /// <summary>
        /// The breakdown title toggles between its show and hide texts on every set.
        /// </summary>
        public bool PriceBreakdownViewVisible
        {
            get => _priceBreakdownViewVisible;
            set
            {
                SetProperty(ref _priceBreakdownViewVisible, value);
                SetPriceBreakdownTitle(HuntDetails, PriceBreakdownViewVisible);
            }
        }

        public MvxObservableCollection<PricePartViewModel> MenuItems
        {
            get => _menuItems;
            set => SetProperty(ref _menuItems, value);
        }

        /// <summary>
        /// Created on first read, and ToggleBreakdown raises the same instance.
        /// </summary>
        public IMvxInteraction ToggleBreakdownInteraction => _toggleBreakdownInteraction ?? (_toggleBreakdownInteraction = new MvxInteraction());

        /// <summary>
        /// Raised by UpdatePrice with null event args, after every price property has been
        /// refreshed.
        /// </summary>
        public event EventHandler PriceChanged;

        /// <summary>
        /// Set once in Prepare from the request. The range, picker and date-window code all read
        /// it.
        /// </summary>
        internal HuntDetails HuntDetails { get; private set; }

        /// <summary>
        /// Starts as the request's parameters. TriggerCalculation replaces it with a fresh snapshot
        /// of the current choices before each recalculation.
        /// </summary>
        internal BookingParameters BookingParameters { get; private set; }

        /// <summary>
        /// Null until the first price arrives. The busy-indicator timer checks it for null.
        /// </summary>
        internal HuntPrice HuntPrice { get; private set; }

        public override void Prepare(HuntPriceCalculatorViewRequest parameter)
        {
            base.Prepare(parameter);

            HuntDetails = parameter.HuntDetails;
            BookingParameters = parameter.BookingParameters;

            // The iterator is materialized once here. SetFixedTrophyPackageCount and
            // PrepareBookingParameters then search these same instances for species items.
            MenuItems = new MvxObservableCollection<PricePartViewModel>(CreateMenu(parameter.HuntDetails));
        }

        public override Task Initialize()
        {
            // Runs synchronously, so every choice is in place before the first price request reads
            // BookingParameters.
            UpdatePriceParameters(HuntDetails, BookingParameters);

            ExceptionGuardedCall(InitializePrice);

            return base.Initialize();
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            // The first calculation does not set PriceCalculating itself. This timer shows the
            // indicator only if no price has arrived when it fires.
            SchedulePriceCalculatingTimer();
        }

        public IMvxAsyncCommand SelectArrivalDateCommand { get; private set; }

        private async Task SelectArrivalDate()
        {
            // The earliest arrival is today plus the required lead time, moved forward to the hunt
            // period start when that comes later.
            var minDate = DateTime.Today.Date.AddDays(HuntDetails.MinDaysCountBeforeHunt);
            if (HuntDetails.HuntPeriodStartDate.Date > minDate)
                minDate = HuntDetails.HuntPeriodStartDate.Date;
            // The latest arrival still leaves room for a minimum-length stay within the period.
            // For example, a period ending on day 31 with a 5-day minimum gives a latest arrival
            // of day 27, and days 27 to 31 make 5 days.
            var maxDate = HuntDetails.HuntPeriodEndDate.Date.AddDays((-HuntDetails.HuntDurationMinDays) + 1);

            // An inverted window is only logged. The picker is still opened with it.
            if (minDate > maxDate)
                Logger.LogError($"Incorrect dates on {nameof(SelectArrivalDate)}. HuntId: {HuntDetails.Id}, MinDate: {minDate:g}, MaxDate: {maxDate:g}");

            var newArrivalDate = await UserInteraction.SelectDate("Select arrival date", this.ArrivalDate, minDate, maxDate);
            if (newArrivalDate != null)
            {
                this.ArrivalDate = newArrivalDate;

                // Duration counts both end days. With no departure chosen it is 0, which falls
                // into the minimum branch, so a departure a minimum stay later is filled in.
                var duration = DepartureDate.HasValue
                    ? DepartureDate.Value.Subtract(this.ArrivalDate.Value).TotalDays + 1
                    : 0;
                // The departure is moved so the stay fits the limits. For example, with a 7-day
                // maximum, arrival day 10 and departure day 20 give 11 days, so the departure
                // becomes day 16. A stay of exactly the minimum also takes the second branch and
                // is recomputed to the same day.
                if (duration > HuntDetails.HuntDurationMaxDays)
                {
                    DepartureDate = this.ArrivalDate.Value.AddDays(HuntDetails.HuntDurationMaxDays - 1);
                }
                else if (duration <= HuntDetails.HuntDurationMinDays)
                {
                    DepartureDate = this.ArrivalDate.Value.AddDays(HuntDetails.HuntDurationMinDays - 1);
                }

                UpdateSelectDatesVisible();

                TriggerCalculationCommand.Execute();
            }
        }

        public IMvxAsyncCommand SelectDepartureDateCommand { get; private set; }

        private async Task SelectDepartureDate()
        {
            var minDate = DateTime.Today.Date.AddDays(HuntDetails.MinDaysCountBeforeHunt);

            if (minDate < HuntDetails.HuntPeriodStartDate.Date)
                minDate = HuntDetails.HuntPeriodStartDate.Date;

            // The earliest departure is the earliest possible arrival plus a minimum stay. For
            // example, an earliest arrival of day 5 with a 3-day minimum gives day 7.
            minDate = minDate.AddDays(HuntDetails.HuntDurationMinDays - 1);
            var maxDate = HuntDetails.HuntPeriodEndDate.Date;

            if (minDate > maxDate)
                Logger.LogError($"Incorrect dates on {nameof(SelectDepartureDate)}. HuntId: {HuntDetails.Id}, MinDate: {minDate:g}, MaxDate: {maxDate:g}");

            var newDepartureDate = await UserInteraction.SelectDate("Select departure date", this.DepartureDate, minDate, maxDate);
            if (newDepartureDate != null)
            {
                this.DepartureDate = newDepartureDate;

                // This mirrors SelectArrivalDate, but the arrival date is the one adjusted. With
                // no arrival chosen, the duration is 0 and the arrival is set a minimum stay
                // before the departure.
                var duration = this.ArrivalDate.HasValue
                    ? this.DepartureDate.Value.Subtract(this.ArrivalDate.Value).TotalDays + 1
                    : 0;
                if (duration > HuntDetails.HuntDurationMaxDays)
                {
                    ArrivalDate = this.DepartureDate.Value.AddDays(-HuntDetails.HuntDurationMaxDays + 1);
                }
                else if (duration <= HuntDetails.HuntDurationMinDays)
                {
                    ArrivalDate = this.DepartureDate.Value.AddDays(-HuntDetails.HuntDurationMinDays + 1);
                }

                UpdateSelectDatesVisible();

                TriggerCalculationCommand.Execute();
            }
        }

        public IMvxAsyncCommand SelectHuntersCountCommand { get; private set; }

        private async Task SelectHuntersCount()
        {
            // The picker offers the per-tour hunter range, not the total range that is multiplied
            // by packages. Zero is shown as "No Hunters", and other counts through Humanizer, for
            // example "2 Hunters".
            var newValue = await UserInteraction.SelectItemFromSmallList(
                Enumerable.Range(HuntDetails.NumberOfHuntersMin, HuntDetails.NumberOfHuntersMax - HuntDetails.NumberOfHuntersMin + 1).Select(x => (int?)x).ToList(),
                HuntersCount,
                "Select hunters count",
                count => count == 0 ? "No Hunters" : "Hunter".ToQuantity(count.Value));
            if (newValue.HasValue)
                HuntersCount = newValue.Value;
        }

        public IMvxAsyncCommand SelectGuestsCountCommand { get; private set; }

        private async Task SelectGuestsCount()
        {
            // Hunts that allow no guests do not open the picker at all.
            if (HuntDetails.NumberOfGuestsMax == 0)
                return;

            var newValue = await UserInteraction.SelectItemFromSmallList(
                Enumerable.Range(HuntDetails.NumberOfGuestsMin, HuntDetails.NumberOfGuestsMax - HuntDetails.NumberOfGuestsMin + 1).Select(x => (int?)x).ToList(),
                GuestsCount,
                "Select guests count",
                count => count == 0 ? "No Guests" : "Guest".ToQuantity(count.Value));
            if (newValue.HasValue)
                GuestsCount = newValue.Value;
        }

        public IMvxAsyncCommand SelectAccommodationCommand { get; private set; }

        private async Task SelectAccommodation()
        {
            var newValue = await UserInteraction.SelectItemFromSmallList(HuntDetails.Accommodation, SelectedAccommodation.AccommodationDetails, "Select accommodation", accommodationDetails => accommodationDetails.Name);
            // A fresh view model wraps the picked details, and its setter then rebuilds the rate
            // details and recalculates.
            if (newValue != null)
                SelectedAccommodation = new AccomodationViewModel(newValue, newValue.Name, newValue.Description, newValue.NotOnTerritory, newValue.DistanceFromTerritory, newValue.Facilities);
        }

        public IMvxAsyncCommand SelectNumberOfPackagesCommand { get; private set; }

        private async Task SelectNumberOfPackages()
        {
            // With a single possible package count there is nothing to choose, so the picker is
            // skipped.
            if (HuntDetails.NumberOfPackagesMin == HuntDetails.NumberOfPackagesMax)
                return;

            var newValue = await UserInteraction.SelectItemFromSmallList(
                Enumerable.Range(HuntDetails.NumberOfPackagesMin, HuntDetails.NumberOfPackagesMax - HuntDetails.NumberOfPackagesMin + 1).Select(x => (int?)x).ToList(),
                NumberOfPackages,
                "Select packages number");
            if (newValue.HasValue)
                NumberOfPackages = newValue.Value;
        }

        public IMvxAsyncCommand ReserveCommand { get; private set; }

        private async Task Reserve()
        {
            // Built from the current choices rather than from the stored BookingParameters, so the
            // reservation reflects exactly what the page shows.
            var bookingParams = PrepareBookingParameters();

            string error;
            if (!ValidateBookingParameters(HuntDetails, bookingParams, out error))
            {
                UserInteraction.ShowError(error);
                return;
            }

            // Validation runs before authentication, so invalid input is reported without any
            // sign-in prompt.
            var userLoggedIn = await EnsureUserAuthenticated();
            if (!userLoggedIn)
                return;

            var reserveRequest = new Models.HuntReserveViewRequest(HuntDetails, bookingParams);
            await NavigationService
                .Navigate<HuntReserveViewModels.HuntReserveViewModel, HuntReserveViewRequest>(reserveRequest);
        }

        public IMvxCommand ToggleBreakdownCommand { get; private set; }

        private void ToggleBreakdown()
        {
            // The view subscribed to the interaction performs the actual toggle.
            _toggleBreakdownInteraction.Raise();
        }

        public IMvxAsyncCommand TriggerCalculationCommand { get; }

        private async Task TriggerCalculation()
        {
            if (!_canCalculate)
                return;

            // The snapshot is stored for the next request, and the trophy text updates from it
            // before the new price returns.
            BookingParameters = PrepareBookingParameters();
            SetTrophyFeeDetails(HuntDetails, BookingParameters);

            await CalculatePrice(false);
        }

        private async Task InitializePrice()
        {
            await CalculatePrice(true);
        }

        /// <summary>
        /// A call with initial set to true is the first load and uses GetPrice. Later calls raise
        /// the busy flag immediately and go through DelayedGetPrice with the shared delay.
        /// </summary>
        private async Task CalculatePrice(bool initial)
        {
            if (!initial)
                PriceCalculating = true;

            try
            {
                var huntPrice = initial
                    ? await _huntsService.GetPrice(BookingParameters)
                    : await _huntsService.DelayedGetPrice(BookingParameters, CalculationTimerDelay);

                // Stored before UpdatePrice so the busy-indicator timer already sees a non-null
                // price.
                HuntPrice = huntPrice;

                UpdatePrice(HuntPrice);
            }
            finally
            {
                // The busy flag is cleared even when the service throws. The exception itself
                // still propagates to the caller. Once the first price has arrived or failed, the
                // pending busy-indicator timer is no longer needed.
                if (initial)
                    StopPriceCalculatingTimer();

                PriceCalculating = false;
            }
        }

        private void UpdatePriceParameters(HuntDetails hunt, BookingParameters parameters)
        {
            // This stays false for the whole method, so the many setters below update the state
            // without requesting prices.
            _canCalculate = false;

            ArrivalDate = parameters.ArrivalDate;
            DepartureDate = parameters.DepartureDate;
            // For example, a minimum and maximum of 3 give "Select 3 days period", while 3 and 7
            // give "Select between 3-7 days".
            DurationSuggestion = HuntDetails.HuntDurationMinDays == HuntDetails.HuntDurationMaxDays
                ? $"Select {"day".ToQuantity(HuntDetails.HuntDurationMaxDays)} period"
                : $"Select between {HuntDetails.HuntDurationMinDays}-{HuntDetails.HuntDurationMaxDays} days";

            PackageTour = hunt.PackageTour;

            // Missing counts fall back to the hunt minimums. The range checks in the setters still
            // apply.
            HuntersCount = parameters.HuntersCount ?? hunt.NumberOfHuntersMin;
            GuestsCount = parameters.GuestsCount ?? hunt.NumberOfGuestsMin;

            // The requested accommodation id is tried first, then the hunt's first accommodation.
            // The result is null when the hunt lists none.
            var selectedAccommodation = hunt.Accommodation?.FirstOrDefault(x => x.Id == parameters.SelectedAccommodationId) ?? hunt.Accommodation?.FirstOrDefault();

            // A null accommodation list makes the lifted comparison false.
            HasMultipleAccommodation = hunt.Accommodation?.Count > 1;
            SelectedAccommodation = selectedAccommodation != null
                ? new AccomodationViewModel(selectedAccommodation, selectedAccommodation.Name, selectedAccommodation.Description, selectedAccommodation.NotOnTerritory, selectedAccommodation.DistanceFromTerritory, selectedAccommodation.Facilities)
                : null;
            SetTrophyFeeDetails(hunt, PrepareBookingParameters());
            // Called directly because the SelectedAccommodation setter skips this work when the
            // value reports no change, for example null replacing null.
            SetVisitorRateDetails(hunt, selectedAccommodation);

            // Set after the visitor counts, because for package tours this setter rescales them.
            // For example, 2 packages with a 1-hunter minimum give 2 hunters.
            NumberOfPackages = parameters.NumberOfPackages ?? hunt.NumberOfPackagesMin;
            // The title and the fixed trophy counts are set again explicitly, because the
            // NumberOfPackages setter only does so when the value changes.
            TotalPriceTitle = GetTotalPriceTitle(hunt, NumberOfPackages);
            OtherFeeIncludes = hunt.OtherFeeIncludes;
            ReserveCommandEnabled = !hunt.IsSoldOut;
            SoldOut = hunt.IsSoldOut;

            SetFixedTrophyPackageCount(NumberOfPackages);
            SetPriceBreakdownTitle(hunt, PriceBreakdownViewVisible);

            // The breakdown appears for non-package tours, and for package tours only when the
            // request's currency differs from the hunt's currency.
            PriceBreakdownVisible = !hunt.PackageTour || hunt.HuntCurrency != BookingParameters.Currency;

            UpdateSelectDatesVisible();

            // From here on, each executed TriggerCalculationCommand reaches the service.
            _canCalculate = true;
        }

        private void UpdatePrice(HuntPrice price)
        {
            // Duration is set before the chargeable days, so the visibility check uses both new
            // values.
            Duration = price.TourDuration;
            ChargeableDaysCount = price.ChargeableDaysCount;

            DailyFee = new PriceViewModel(price.Currency, price.AccommodationPriceWithDiscount, price.AccommodationPrice);
            TrophyFee = new PriceViewModel(price.Currency, price.TrophyFeeWithDiscount, price.TrophyFee);
            // The other fee passes the same amount as both discounted and full price, so it never
            // shows a discount.
            OtherFee = new PriceViewModel(price.Currency, price.OtherFee, price.OtherFee);

            // The hint appears only when the shown currency differs from the hunt's own. N0 rounds
            // to whole units with group separators, for example 12345.6 becomes "12,346" under an
            // English culture.
            TotalPriceHint = price.Currency != price.OriginalCurrency
                ? $"*This is an approximate price in the selected currency. Actual price of the hunt is {price.OriginalCurrency.DisplayName()}{price.OriginalTotalPriceWithDiscount:N0}"
                : null;
            TotalFee = new PriceViewModel(price.Currency, price.TotalPriceWithDiscount, price.TotalPrice);
            TotalFeeSingle = $"{price.Currency.DisplayName()}{price.TotalPriceWithDiscount:N0}";

            PriceChanged?.Invoke(this, null);
        }

        /// <summary>
        /// The menu order is period, package count (package tours only), guests, accommodation, the
        /// primary species header and its species, then the secondary header and its species. The
        /// primary header is always yielded, while the secondary one appears only when secondary
        /// species exist.
        /// </summary>
        private IEnumerable<PricePartViewModel> CreateMenu(HuntDetails hunt)
        {
            yield return new PricePartViewModel(this, PricePartType.HuntingPeriod);
            if (hunt.PackageTour)
                yield return new PricePartViewModel(this, PricePartType.PackagesCount);
            yield return new PricePartViewModel(this, PricePartType.GuestsCount);
            yield return new PricePartViewModel(this, PricePartType.Accommodation);

            yield return new PriceSpeciesCategoryViewModel(isPrimary: true, HasFlexSpecies(hunt), this);
            foreach (var animal in hunt.Species.Where(x => x.IsPrimary))
            {
                yield return GetSpeciesItem(hunt, animal);
            }

            if (hunt.Species.Any(x => !x.IsPrimary))
                yield return new PriceSpeciesCategoryViewModel(isPrimary: false, false, this);
            foreach (var animal in hunt.Species.Where(x => !x.IsPrimary))
            {
                yield return GetSpeciesItem(hunt, animal);
            }
        }

        private PricePartViewModel GetSpeciesItem(HuntDetails hunt, SpeciesDetails animal)
        {
            // Species whose count the visitor may choose get a flexible trophy item. All others
            // get a fixed one.
            if (CanSelectSpeciesCount(hunt, animal))
                return new PriceFlexTrophyViewModel(animal, hunt.Currency, hunt.HuntCurrency, this);
            else
                return new PriceFixedTrophyViewModel(animal, this);
        }

        private void SetChargeableDaysVisibility(int duration, int chargeableDuration)
        {
            // Shown only when the two differ, for example a 7-day tour with 5 chargeable days.
            ShowChargeableDays =  duration != chargeableDuration;
        }

        private void SetDailyFeeDetails(int chargeableDaysCount, int hunters, int guests)
        {
            // For example, 5 days, 2 hunters and 1 guest give "5 days, 2 hunters, 1 guest". With
            // no guests, the guest part is left out.
            var guestsResult = new StringBuilder("hunter".ToQuantity(hunters));
            if (guests > 0)
                guestsResult.Append($", {"guest".ToQuantity(guests)}");

            DailyFeeDetails = $"{"day".ToQuantity(chargeableDaysCount)}, {guestsResult}";
        }

        private void SetVisitorsPackageCount(int numberOfPackages)
        {
            // Only package tours tie the visitor counts to the package count.
            if (!HuntDetails.PackageTour)
                return;

            // The per-package minimums are multiplied. For example, 3 packages with minimums of 1
            // hunter and 1 guest give 3 of each.
            HuntersCount = numberOfPackages * HuntDetails.NumberOfHuntersMin;
            GuestsCount = numberOfPackages * HuntDetails.NumberOfGuestsMin;
        }

        private void SetVisitors(int hunters, int guests)
        {
            var guestsResult = new StringBuilder("hunter".ToQuantity(hunters));
            if (guests > 0)
                guestsResult.Append($", {"guest".ToQuantity(guests)}");

            Visitors = guestsResult.ToString();
        }

        private void SetFixedTrophyPackageCount(int numberOfPackages)
        {
            if (!HuntDetails.PackageTour)
                return;

            // Only fixed trophies with a non-flexible, positive quota scale with packages. For
            // example, 2 packages with a quota of 1 give a count of 2.
            var items = MenuItems.OfType<PriceFixedTrophyViewModel>().Where(x => !x.Details.FlexibleQuota && x.Details.MaxQuota > 0).ToList();
            if (items.IsEmpty())
                return;

            foreach (var item in items)
                item.Count = numberOfPackages * item.Details.MaxQuota;
        }

        private void SetVisitorRateDetails(HuntDetails hunt, AccommodationDetails accommodation)
        {
            HunterRateDetails = new VisitorRateViewModel(hunt, accommodation, isHunter: true);
            GuestRateDetails = new VisitorRateViewModel(hunt, accommodation, isHunter: false);
        }

        private void SetTrophyFeeDetails(HuntDetails hunt, BookingParameters bookingParameters)
        {
            // Selectable species contribute their chosen count, and every other ordered species
            // counts at least one. For example, a selectable species at 2 plus a fixed one sent
            // with 0 gives "3 animals".
            var trophiesCount = bookingParameters.SpeciesOrder.Sum(x =>
            {
                var species = hunt.Species.FirstOrDefault(y => y.Id == x.TourSpeciesId);
                if (CanSelectSpeciesCount(hunt, species))
                    return x.Count;

                return x.Count == 0 ? 1 : x.Count;
            });

            TrophyFeeDetails = "animal".ToQuantity(trophiesCount);
        }

        private void SetPriceBreakdownTitle(HuntDetails hunt, bool visible)
        {
            // Package tours say "details" and other tours say "breakdown", each in a show and a
            // hide form.
            PriceBreakdownTitle = hunt.PackageTour
                ? visible ? "Hide details" : "See details"
                : visible ? "Hide breakdown" : "See breakdown";
        }

        private void UpdateSelectDatesVisible()
        {
            // The date prompt stays visible until both dates are chosen.
            SelectDatesVisible = !_arrivalDate.HasValue || !_departureDate.HasValue;
        }

        private Range<int> GetTotalHuntersRange()
        {
            // For package tours the bounds scale with the package limits. For example, 1 to 2
            // hunters per package and 1 to 3 packages give bounds of 1 and 6.
            var from = HuntDetails.NumberOfHuntersMin * (HuntDetails.PackageTour ? HuntDetails.NumberOfPackagesMin : 1);
            var to = HuntDetails.NumberOfHuntersMax * (HuntDetails.PackageTour ? HuntDetails.NumberOfPackagesMax : 1);
            return new Range<int>(from, to);
        }

        private Range<int> GetTotalGuestsRange()
        {
            var from = HuntDetails.NumberOfGuestsMin * (HuntDetails.PackageTour ? HuntDetails.NumberOfPackagesMin : 1);
            var to = HuntDetails.NumberOfGuestsMax * (HuntDetails.PackageTour ? HuntDetails.NumberOfPackagesMax : 1);
            return new Range<int>(from, to);
        }

        private Range<int> GetNumberOfPackagesRange()
        {
            var from = HuntDetails.NumberOfPackagesMin;
            var to = HuntDetails.NumberOfPackagesMax;
            return new Range<int>(from, to);
        }

        private BookingParameters PrepareBookingParameters()
        {
            // Species items are included when their quota is flexible (sent with count 0) or when
            // their count is positive. Fixed items at zero are left out.
            return new BookingParameters
            {
                HuntId = HuntDetails.Id,
                Currency = HuntDetails.Currency,
                ArrivalDate = ArrivalDate,
                DepartureDate = DepartureDate,
                HuntersCount = HuntersCount,
                GuestsCount = GuestsCount,
                NumberOfPackages = NumberOfPackages,
                SelectedAccommodationId = SelectedAccommodation?.AccommodationDetails?.Id,
                SpeciesOrder = MenuItems.OfType<PriceSpeciesViewModel>()
                    .Where(trophy => trophy.Details.FlexibleQuota || trophy.Count > 0)
                    .Select(trophy => new SpeciesOrder
                    {
                        TourSpeciesId = trophy.Details.Id,
                        Count = trophy.Details.FlexibleQuota ? 0 : trophy.Count
                    })
                    .ToList()
            };
        }

        private bool ValidateBookingParameters(HuntDetails hunt, BookingParameters parameters, out string error)
        {
            // Both trip dates are required in every case.
            if (!_arrivalDate.HasValue || !_departureDate.HasValue)
            {
                error = "Please select dates of your trip";
                return false;
            }

            // For non-package tours without any fixed primary species, at least one primary
            // species needs a positive count. Package tours, and tours that have a fixed primary
            // species, pass once the dates are set.
            if (!hunt.PackageTour)
            {
                var speciesParts = MenuItems.OfType<PriceSpeciesViewModel>().Where(x => x.Details.IsPrimary);
                var haveFixedParts = speciesParts.Any(x => x is PriceFixedTrophyViewModel);
                if (!haveFixedParts)
                {
                    var selectedParts = speciesParts.Any(x => x.Count > 0);
                    error = selectedParts ? null : "Please select species from the list";
                    return selectedParts;
                }
            }

            error = null;
            return true;
        }

        private bool CanSelectSpeciesCount(HuntDetails hunt, SpeciesDetails animal)
        {
            // The count is selectable only for a species that is not a primary species of a
            // package tour and that has a positive, non-flexible quota.
            if (hunt.PackageTour && animal.IsPrimary)
                return false;

            if (animal.MaxQuota <= 0)
                return false;

            if (animal.FlexibleQuota)
                return false;

            return true;
        }

        private bool HasFlexSpecies(HuntDetails hunt)
        {
            return hunt.Species.Any(x => CanSelectSpeciesCount(hunt, x));
        }

        private string GetTotalPriceTitle(HuntDetails hunt, int? numberOfPackages)
        {
            var value = "TOTAL PRICE";

            // The asterisk marks an approximate total, which the currency hint explains.
            if (hunt.Currency != hunt.HuntCurrency)
                value += "*";

            // An absolute discount takes precedence over a percent one. For package tours it is
            // multiplied by the package count, so 100 over 3 packages shows 300. A null package
            // count fails the greater-than-1 test.
            if (hunt.TotalAbsoluteDiscount > 0)
            {
                var totalAbsoluteDiscount = hunt.TotalAbsoluteDiscount;
                if (hunt.PackageTour && numberOfPackages > 1)
                    totalAbsoluteDiscount *= numberOfPackages.Value;

                value += $"{Environment.NewLine}WITH DISCOUNT {hunt.Currency.DisplayName()}{totalAbsoluteDiscount:N0}";
            }
            else if (hunt.TotalPercentDiscount > 0)
                value += $"{Environment.NewLine}WITH DISCOUNT {hunt.TotalPercentDiscount}%";

            return value;
        }

        private void SchedulePriceCalculatingTimer()
        {
            // The lambda reads HuntPrice when it fires, so a price that is already in keeps the
            // indicator off.
            _calculationTimer = Timer.SheduleAction(() => PriceCalculating = HuntPrice == null, CalculationTimerDelay);
        }

        private void StopPriceCalculatingTimer()
        {
            // The null check makes repeat calls harmless, and clearing the field drops the
            // reference.
            _calculationTimer?.Dispose();
            _calculationTimer = null;
        }
    }
}

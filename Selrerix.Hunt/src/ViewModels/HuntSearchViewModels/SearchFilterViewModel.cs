/*
 * Backs a hunt search filter page that works in one of three modes, chosen by the request's view
 * type: refining a hunts search, creating a subscription, or editing one. Prepare copies the
 * incoming filter into bindable properties through InitFilter. Each filter setter that changes a
 * value runs TriggerSearchCommand; in search mode that command rebuilds a HuntSearchFilter and
 * asks the hunts service for a match count, which is shown in the close button title. Multi-choice
 * groups open SearchFilterGroupViewModel and get the picks back through a messenger event. Closing
 * with submit either stores and publishes the filter or creates or updates a subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Humanizer;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Selrerix.EnumHelpers;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Api.Models;
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Domain.AnimalTypes;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Domain.Territories;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Hunt.Commands.Dictionaries;

namespace Selrerix.Hunt.ViewModels.HuntSearchViewModels
{
    /// <summary>
    /// The private _updateResults flag is the single switch that stops searches while many
    /// properties are written as a batch; change notifications are still raised either way.
    /// </summary>
    public class SearchFilterViewModel : PageViewModel<SearchFilterViewRequest>
    {
        private readonly IHuntsService _huntsService;
        private readonly ISubscriptionsService _subscriptionsService;
        private readonly IAutoCompleteService _autoCompleteService;
        private readonly ISettingsService _settingsService;
        private readonly IMvxMessenger _messenger;
        private readonly MvxSubscriptionToken _searchFilterGroupChangedtoken;

        /// <summary>
        /// Only the total and the no-match flag of a search are read here, so one item per page is
        /// requested.
        /// </summary>
        private int _pageSize = 1;
        /// <summary>
        /// Gate checked by TriggerSearch. InitFilter and the entertainment branch of
        /// OnSearchFilterGroupChanged set it to false while they write several properties, then set
        /// it back to true, so a batch does not fire one search per property.
        /// </summary>
        private bool _updateResults = true;

        private string _title;
        private bool _comboHunt;
        private DateTime? _dateFrom;
        private DateTime? _dateTo;
        private int _huntersCount;
        private bool _huntersDecreaseCommandEnabled;
        private int _guestsCount;
        private bool _guestsDecreaseCommandEnabled;
        private bool _tripsWithDiscount;
        private bool _packageHunts;
        private bool _cancellationHunts;
        private bool _newHunts;
        private bool _premiumHunts;
        private bool _otcTagAvailable;
        private decimal? _minPrice;
        private decimal? _maxPrice;
        private ForeignLanguages? _languages;
        /// <summary>
        /// Each group count field mirrors how many non-zero values of its enum group are set; only
        /// the matching enum setter writes it, through GetEnumFiltersGroupCount.
        /// </summary>
        private int _languagesCount;
        private GameClassification? _gameClassifications;
        private int _gameClassificationsCount;
        private HuntingMethods? _tourTypes;
        private int _tourTypesCount;
        private GuidanceType? _guidanceTypes;
        private int _guidanceTypesCount;
        private HuntDifficulty? _tourDifficulties;
        private int _tourDifficultiesCount;
        private FenceType? _fenceTypes;
        private int _fenceTypesCount;
        private int? _minDuration;
        private int? _maxDuration;
        private bool _fishing;
        private bool _familyFriendly;
        private bool _horseRiding;
        private bool _excursions;
        /// <summary>
        /// Counts how many of the four entertainment booleans above are true; gun rental, airport
        /// transfer and disabled-friendly are not part of that group.
        /// </summary>
        private int _entertainmentsCount;
        private bool _gunRental;
        private bool _transferFromAirport;
        private bool _disabledFriendly;

        private bool _showFiltersEnabled;
        private bool _showOnlyMainFilters;
        private string _showFiltersTitle;
        private string _closeTitle;

        /// <summary>
        /// Filled by InitAutoCompleteData; its destination and species lists are handed to the two
        /// auto-complete view models.
        /// </summary>
        private Hunt.Commands.Dictionaries.GetSearchDictionariesResponse _autoCompleteData;
        /// <summary>
        /// The filter the page was opened with; only InitShowFilters reads it, to decide whether
        /// subscription views start collapsed.
        /// </summary>
        private HuntSearchFilter _initFilter;
        private SortCategory _orderBy;
        /// <summary>
        /// Null means no count is known yet, zero means no matches, and any other value is a match
        /// total; UpdateCloseTitle turns these into the close button text.
        /// </summary>
        private int? _searchResultCount;
        /// <summary>
        /// When set, saving updates this subscription; when null, a new subscription is created.
        /// </summary>
        private int? _subscriptionId;
        private SearchFilterViewType _viewType;
        /// <summary>
        /// Taken from the incoming filter and copied unchanged into every filter that
        /// PrepareSearchFilter builds; no property on this page edits it.
        /// </summary>
        private Currency _currency;
        /// <summary>
        /// True only in search mode when the caller supplied no result count, so the first
        /// InitFilter pass runs searches to get one.
        /// </summary>
        private bool _initTriggerSearch;

        public AutoCompleteViewModel<string> Destination { get; } = new AutoCompleteViewModel<string>(false, false);

        public AutoCompleteViewModel<string> Species { get; } = new AutoCompleteViewModel<string>(true, true);

        /// <summary>
        /// Every command is built here, before any property setter can run. The setters call
        /// TriggerSearchCommand.Execute(), so setting a filter property before TriggerSearchCommand
        /// exists would throw a NullReferenceException. The group-changed subscription is delivered
        /// on the main thread.
        /// </summary>
        public SearchFilterViewModel(
            IHuntsService huntsService,
            ISubscriptionsService subscriptionsService,
            IAutoCompleteService autoCompleteService,
            ISettingsService settingsService,
            IMvxMessenger messenger)
        {
            _huntsService = huntsService;
            _subscriptionsService = subscriptionsService;
            _autoCompleteService = autoCompleteService;
            _settingsService = settingsService;
            _messenger = messenger;
            _searchFilterGroupChangedtoken = _messenger
                .SubscribeOnMainThread<SearchFilterGroupChangedEvent>(OnSearchFilterGroupChanged);

            // Hunters
            HuntersIncreaseCommand = CreateCommand(nameof(HuntersIncreaseCommand), HuntersIncrease);
            HuntersDecreaseCommand = CreateCommand(nameof(HuntersDecreaseCommand), HuntersDecrease);

            // Guests
            GuestsIncreaseCommand = CreateCommand(nameof(GuestsIncreaseCommand), GuestsIncrease);
            GuestsDecreaseCommand = CreateCommand(nameof(GuestsDecreaseCommand), GuestsDecrease);

            // Hunt dates
            SelectDateFromCommand = CreateAsyncCommand(nameof(SelectDateFromCommand), SelectDateFrom);
            SelectDateToCommand = CreateAsyncCommand(nameof(SelectDateToCommand), SelectDateTo);

            // Language, Game classification, Tour types, Tour dificulty, Fence types, Entertainments
            SelectLanguageGroupCommand = CreateAsyncCommand(nameof(SelectLanguageGroupCommand), SelectLanguageGroup);
            SelectGameClassificationGroupCommand = CreateAsyncCommand(nameof(SelectGameClassificationGroupCommand), SelectGameClassificationGroup);
            SelectTourTypeGroupCommand = CreateAsyncCommand(nameof(SelectTourTypeGroupCommand), SelectTourTypeGroup);
            SelectGuidanceTypeGroupCommand = CreateAsyncCommand(nameof(SelectGuidanceTypeGroupCommand), SelectGuidanceTypeGroup);
            SelectTourDificultyGroupCommand = CreateAsyncCommand(nameof(SelectTourDificultyGroupCommand), SelectTourDificultyGroup);
            SelectFenceTypeGroupCommand = CreateAsyncCommand(nameof(SelectFenceTypeGroupCommand), SelectFenceTypeGroup);
            SelectEntertainmentGroupCommand = CreateAsyncCommand(nameof(SelectEntertainmentGroupCommand), SelectEntertainmentGroup);

            ResetCommand = CreateCommand(nameof(ResetCommand), Reset);
            ShowFiltersCommand = CreateCommand(nameof(ShowFiltersCommand), ShowFilters);
            // This command has a get-only property, so the constructor is the only place it can be
            // assigned; it must exist before Prepare calls InitFilter.
            TriggerSearchCommand = CreateAsyncCommand(nameof(TriggerSearchCommand), TriggerSearch, null, true);
            SaveFilterCommand = CreateCommand(nameof(SaveFilterCommand), SaveFilter);
            // Close awaits this command's ExecuteAsync, so the subscription is saved before the
            // page closes.
            SaveSubscriptionCommand = CreateLongOperationCommand(nameof(SaveSubscriptionCommand), SaveSubscription);
            CloseCommand = CreateAsyncCommand<bool>(nameof(CloseCommand), Close);
        }

        public string Title
        {
            get => _title;
            private set => SetProperty(ref _title, value, nameof(Title));
        }

        /// <summary>
        /// Every filter setter from here on uses the same rule: only when SetProperty reports a
        /// real change does it run TriggerSearchCommand, so writing the same value twice does not
        /// search again.
        /// </summary>
        public bool ComboHunt
        {
            get => _comboHunt;
            set
            {
                if (SetProperty(ref _comboHunt, value, nameof(ComboHunt)))
                    TriggerSearchCommand.Execute();
            }
        }

        public DateTime? DateFrom
        {
            get => _dateFrom;
            set
            {
                if (SetProperty(ref _dateFrom, value, nameof(DateFrom)))
                    TriggerSearchCommand.Execute();
            }
        }

        public DateTime? DateTo
        {
            get => _dateTo;
            set
            {
                if (SetProperty(ref _dateTo, value, nameof(DateTo)))
                    TriggerSearchCommand.Execute();
            }
        }

        public int HuntersCount
        {
            get => _huntersCount;
            set
            {
                // Negative values are dropped silently: HuntersDecrease at 0 computes -1, the
                // check fails, and nothing changes or searches. The decrease flag is recomputed
                // only on a change, which holds because the count starts at 0 and the flag starts
                // false.
                if (value >= 0 && SetProperty(ref _huntersCount, value, nameof(HuntersCount)))
                {
                    HuntersDecreaseCommandEnabled = value > 0;
                    TriggerSearchCommand.Execute();
                }
            }
        }

        /// <summary>
        /// Bound state for the decrease button; only the HuntersCount setter writes it.
        /// </summary>
        public bool HuntersDecreaseCommandEnabled
        {
            get => _huntersDecreaseCommandEnabled;
            private set => SetProperty(ref _huntersDecreaseCommandEnabled, value, nameof(HuntersDecreaseCommandEnabled));
        }

        public int GuestsCount
        {
            get => _guestsCount;
            set
            {
                // Same rule as HuntersCount: a count below zero is ignored, and reaching 0
                // disables the decrease command.
                if (value >= 0 && SetProperty(ref _guestsCount, value, nameof(GuestsCount)))
                {
                    GuestsDecreaseCommandEnabled = value > 0;
                    TriggerSearchCommand.Execute();
                }
            }
        }

        public bool GuestsDecreaseCommandEnabled
        {
            get => _guestsDecreaseCommandEnabled;
            private set => SetProperty(ref _guestsDecreaseCommandEnabled, value, nameof(GuestsDecreaseCommandEnabled));
        }

        public bool TripsWithDiscount
        {
            get => _tripsWithDiscount;
            set
            {
                if (SetProperty(ref _tripsWithDiscount, value, nameof(TripsWithDiscount)))
                    TriggerSearchCommand.Execute();
            }
        }

        public bool PackageHunts
        {
            get => _packageHunts;
            set
            {
                if (SetProperty(ref _packageHunts, value, nameof(PackageHunts)))
                    TriggerSearchCommand.Execute();
            }
        }

        public bool CancellationHunts
        {
            get => _cancellationHunts;
            set
            {
                if (SetProperty(ref _cancellationHunts, value, nameof(CancellationHunts)))
                    TriggerSearchCommand.Execute();
            }
        }

        public bool NewHunts
        {
            get => _newHunts;
            set
            {
                if (SetProperty(ref _newHunts, value, nameof(NewHunts)))
                    TriggerSearchCommand.Execute();
            }
        }

        public bool PremiumHunts
        {
            get => _premiumHunts;
            set
            {
                if (SetProperty(ref _premiumHunts, value, nameof(PremiumHunts)))
                    TriggerSearchCommand.Execute();
            }
        }

        public bool OtcTagAvailable
        {
            get => _otcTagAvailable;
            set
            {
                if (SetProperty(ref _otcTagAvailable, value, nameof(OtcTagAvailable)))
                    TriggerSearchCommand.Execute();
            }
        }

        public decimal? MinPrice
        {
            get => _minPrice;
            set
            {
                if (SetProperty(ref _minPrice, value, nameof(MinPrice)))
                    TriggerSearchCommand.Execute();
            }
        }

        public decimal? MaxPrice
        {
            get => _maxPrice;
            set
            {
                if (SetProperty(ref _maxPrice, value, nameof(MaxPrice)))
                    TriggerSearchCommand.Execute();
            }
        }

        public ForeignLanguages? Languages
        {
            get => _languages;
            set
            {
                if (SetProperty(ref _languages, value, nameof(Languages)))
                {
                    // Recomputed from the stored value. For example, two distinct single-bit
                    // languages combined with | give a count of 2, and setting null gives 0.
                    LanguagesCount = GetEnumFiltersGroupCount(_languages);
                    TriggerSearchCommand.Execute();
                }
            }
        }

        public int LanguagesCount
        {
            get => _languagesCount;
            private set => SetProperty(ref _languagesCount, value, nameof(LanguagesCount));
        }

        public GameClassification? GameClassifications
        {
            get => _gameClassifications;
            set
            {
                if (SetProperty(ref _gameClassifications, value, nameof(GameClassifications)))
                {
                    GameClassificationsCount = GetEnumFiltersGroupCount(_gameClassifications);
                    TriggerSearchCommand.Execute();
                }
            }
        }

        public int GameClassificationsCount
        {
            get => _gameClassificationsCount;
            private set => SetProperty(ref _gameClassificationsCount, value, nameof(GameClassificationsCount));
        }

        public HuntingMethods? TourTypes
        {
            get => _tourTypes;
            set
            {
                if (SetProperty(ref _tourTypes, value, nameof(TourTypes)))
                {
                    TourTypesCount = GetEnumFiltersGroupCount(_tourTypes);
                    TriggerSearchCommand.Execute();
                }
            }
        }

        public int TourTypesCount
        {
            get => _tourTypesCount;
            private set => SetProperty(ref _tourTypesCount, value, nameof(TourTypesCount));
        }

        public GuidanceType? GuidanceTypes
        {
            get => _guidanceTypes;
            set
            {
                if (SetProperty(ref _guidanceTypes, value, nameof(GuidanceTypes)))
                {
                    GuidanceTypesCount = GetEnumFiltersGroupCount(_guidanceTypes);
                    TriggerSearchCommand.Execute();
                }
            }
        }

        public int GuidanceTypesCount
        {
            get => _guidanceTypesCount;
            private set => SetProperty(ref _guidanceTypesCount, value, nameof(GuidanceTypesCount));
        }

        public HuntDifficulty? TourDifficulties
        {
            get => _tourDifficulties;
            set
            {
                if (SetProperty(ref _tourDifficulties, value, nameof(TourDifficulties)))
                {
                    TourDifficultiesCount = GetEnumFiltersGroupCount(_tourDifficulties);
                    TriggerSearchCommand.Execute();
                }
            }
        }

        public int TourDifficultiesCount
        {
            get => _tourDifficultiesCount;
            private set => SetProperty(ref _tourDifficultiesCount, value, nameof(TourDifficultiesCount));
        }

        public FenceType? FenceTypes
        {
            get => _fenceTypes;
            set
            {
                if (SetProperty(ref _fenceTypes, value, nameof(FenceTypes)))
                {
                    FenceTypesCount = GetEnumFiltersGroupCount(_fenceTypes);
                    TriggerSearchCommand.Execute();
                }
            }
        }

        public int FenceTypesCount
        {
            get => _fenceTypesCount;
            private set => SetProperty(ref _fenceTypesCount, value, nameof(FenceTypesCount));
        }

        public int? MinDuration
        {
            get => _minDuration;
            set
            {
                if (SetProperty(ref _minDuration, value, nameof(MinDuration)))
                    TriggerSearchCommand.Execute();
            }
        }

        public int? MaxDuration
        {
            get => _maxDuration;
            set
            {
                if (SetProperty(ref _maxDuration, value, nameof(MaxDuration)))
                    TriggerSearchCommand.Execute();
            }
        }

        public bool Fishing
        {
            get => _fishing;
            set
            {
                if (SetProperty(ref _fishing, value, nameof(Fishing)))
                {
                    // The entertainment setters recount the whole group from the backing fields
                    // rather than adding or subtracting one, so the count stays right whatever
                    // order the four are written in.
                    EntertainmentsCount = GetEntertainmentGroupCount();
                    TriggerSearchCommand.Execute();
                }
            }
        }

        public bool FamilyFriendly
        {
            get => _familyFriendly;
            set
            {
                if (SetProperty(ref _familyFriendly, value, nameof(FamilyFriendly)))
                {
                    EntertainmentsCount = GetEntertainmentGroupCount();
                    TriggerSearchCommand.Execute();
                }
            }
        }

        public bool HorseRiding
        {
            get => _horseRiding;
            set
            {
                if (SetProperty(ref _horseRiding, value, nameof(HorseRiding)))
                {
                    EntertainmentsCount = GetEntertainmentGroupCount();
                    TriggerSearchCommand.Execute();
                }
            }
        }

        public bool Excursions
        {
            get => _excursions;
            set
            {
                if (SetProperty(ref _excursions, value, nameof(Excursions)))
                {
                    EntertainmentsCount = GetEntertainmentGroupCount();
                    TriggerSearchCommand.Execute();
                }
            }
        }

        public int EntertainmentsCount
        {
            get => _entertainmentsCount;
            private set => SetProperty(ref _entertainmentsCount, value, nameof(EntertainmentsCount));
        }

        /// <summary>
        /// This setter and the two after it are plain toggles and do not affect
        /// EntertainmentsCount.
        /// </summary>
        public bool GunRental
        {
            get => _gunRental;
            set
            {
                if (SetProperty(ref _gunRental, value, nameof(GunRental)))
                    TriggerSearchCommand.Execute();
            }
        }

        public bool TransferFromAirport
        {
            get => _transferFromAirport;
            set
            {
                if (SetProperty(ref _transferFromAirport, value, nameof(TransferFromAirport)))
                    TriggerSearchCommand.Execute();
            }
        }

        public bool DisabledFriendly
        {
            get => _disabledFriendly;
            set
            {
                if (SetProperty(ref _disabledFriendly, value, nameof(DisabledFriendly)))
                    TriggerSearchCommand.Execute();
            }
        }

        /// <summary>
        /// Set by InitShowFilters: the more/fewer filters toggle is offered only outside search
        /// mode.
        /// </summary>
        public bool ShowFiltersEnabled
        {
            get => _showFiltersEnabled;
            private set => SetProperty(ref _showFiltersEnabled, value, nameof(ShowFiltersEnabled));
        }

        /// <summary>
        /// ShowFilters reads the backing field right after writing it, so the toggle title follows
        /// the new state.
        /// </summary>
        public bool ShowOnlyMainFilters
        {
            get => _showOnlyMainFilters;
            private set => SetProperty(ref _showOnlyMainFilters, value, nameof(ShowOnlyMainFilters));
        }

        public string ShowFiltersTitle
        {
            get => _showFiltersTitle;
            private set => SetProperty(ref _showFiltersTitle, value, nameof(ShowFiltersTitle));
        }

        public string CloseTitle
        {
            get => _closeTitle;
            private set => SetProperty(ref _closeTitle, value, nameof(CloseTitle));
        }

        /// <summary>
        /// MvvmCross calls Prepare before Initialize, so filter values and titles are in place
        /// before the auto-complete lists load. The auto-complete handlers are attached before
        /// InitFilter runs, so any SelectedItem or SelectedItems notification raised while
        /// InitFilter writes Destination and Species passes the same _updateResults gate as the
        /// other properties.
        /// </summary>
        public override void Prepare(SearchFilterViewRequest parameter)
        {
            base.Prepare(parameter);

            _initFilter = parameter.Filter;
            _orderBy = parameter.OrderBy;
            _searchResultCount = parameter.SearchResultCount;
            _subscriptionId = parameter.SubscriptionId;
            // The request must carry a filter, because it is dereferenced here and again in
            // InitFilter.
            _currency = parameter.Filter.Currency;
            _viewType = parameter.ViewType;
            // Example: opened for a hunts search with SearchResultCount 12, this is false, no
            // search runs during InitFilter, and the button reads "Show 12 hunts". With no count,
            // each changed property searches.
            _initTriggerSearch = _viewType == SearchFilterViewType.HuntsSearch && !_searchResultCount.HasValue;

            InitTitle();
            InitShowFilters();
            UpdateCloseTitle();

            Destination.PropertyChanged += DestinationAutoCompletePropertyChanged;
            Species.PropertyChanged += SpeciesAutoCompletePropertyChanged;

            InitFilter(parameter.Filter, _initTriggerSearch);
        }

        public override Task Initialize()
        {
            // Runs after Prepare, so the auto-complete lists arrive only after InitFilter has
            // already set the destination text and the selected species.
            ExceptionGuardedCall(InitAutoCompleteData);

            return base.Initialize();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);

            // When the view is not finishing, the handlers and the messenger subscription stay in
            // place and this instance keeps reacting to changes.
            if (!viewFinishing)
                return;

            Destination.PropertyChanged -= DestinationAutoCompletePropertyChanged;
            Species.PropertyChanged -= SpeciesAutoCompletePropertyChanged;
            // The messenger token is disposed, so group selections made after the view has
            // finished no longer reach this instance.
            _searchFilterGroupChangedtoken?.Dispose();
        }

        public IMvxCommand HuntersIncreaseCommand { get; private set; }

        private void HuntersIncrease()
        {
            // The increment goes through the HuntersCount setter, so it searches and updates the
            // decrease flag like any other change.
            HuntersCount++;
        }

        public IMvxCommand HuntersDecreaseCommand { get; private set; }

        private void HuntersDecrease()
        {
            HuntersCount--;
        }

        public IMvxCommand GuestsIncreaseCommand { get; private set; }

        private void GuestsIncrease()
        {
            GuestsCount += 1;
        }

        public IMvxCommand GuestsDecreaseCommand { get; private set; }

        private void GuestsDecrease()
        {
            GuestsCount -= 1;
        }

        public IMvxAsyncCommand SelectDateFromCommand { get; private set; }

        private async Task SelectDateFrom()
        {
            // The picker's lower bound is today. The upper bound is the current DateTo only when
            // that date is today or later; when DateTo is in the past or null, no upper bound is
            // passed (a null DateTo makes the lifted comparison false, so its null value is
            // passed).
            var newDate = await UserInteraction.SelectDate("Select date from", _dateFrom, DateTime.Today,
                DateTime.Today > _dateTo ? null : _dateTo);

            // A null result counts as a cancel and leaves both dates untouched. The time part is
            // stripped, then a DateTo earlier than the new DateFrom is cleared. Example: DateTo is
            // yesterday and the user picks tomorrow, so DateTo becomes null. Each of the two
            // assignments runs its own search.
            if (newDate != null)
            {
                DateFrom = newDate.Value.Date;
                if (DateTo != null && DateFrom > DateTo) DateTo = null;
            }
        }

        public IMvxAsyncCommand SelectDateToCommand { get; private set; }

        private async Task SelectDateTo()
        {
            // The lower bound is DateFrom when it lies after today, otherwise today; a null
            // DateFrom compares false and falls back to today. No upper bound is given, and
            // DateFrom is not adjusted afterwards.
            var newDate = await UserInteraction.SelectDate("Select date to", _dateTo,
                _dateFrom > DateTime.Today ? _dateFrom : DateTime.Today, null);

            if (newDate != null)
                DateTo = newDate.Value.Date;
        }

        public IMvxAsyncCommand SelectLanguageGroupCommand { get; private set; }

        private async Task SelectLanguageGroup()
        {
            // Each group command only opens the picker. OnSearchFilterGroupChanged applies the
            // choice later, when an event with the matching SearchFilterGroupType arrives, so the
            // group type passed here must match the one tested there.
            await SelectEnumFiltersGroup("Language spoken by staff", SearchFilterGroupType.ForeignLanguages, _languages);
        }

        public IMvxAsyncCommand SelectGameClassificationGroupCommand { get; private set; }

        private async Task SelectGameClassificationGroup()
        {
            await SelectEnumFiltersGroup("Game classification", SearchFilterGroupType.GameClassification, _gameClassifications);
        }

        public IMvxAsyncCommand SelectTourTypeGroupCommand { get; private set; }

        private async Task SelectTourTypeGroup()
        {
            await SelectEnumFiltersGroup("Hunting method", SearchFilterGroupType.TourType, _tourTypes);
        }

        public IMvxAsyncCommand SelectGuidanceTypeGroupCommand { get; private set; }

        private async Task SelectGuidanceTypeGroup()
        {
            await SelectEnumFiltersGroup("Guiding preferences", SearchFilterGroupType.GuidanceType, _guidanceTypes);
        }

        public IMvxAsyncCommand SelectTourDificultyGroupCommand { get; private set; }

        private async Task SelectTourDificultyGroup()
        {
            await SelectEnumFiltersGroup("Hunt difficulty", SearchFilterGroupType.TourDifficulty, _tourDifficulties);
        }

        public IMvxAsyncCommand SelectFenceTypeGroupCommand { get; private set; }

        private async Task SelectFenceTypeGroup()
        {
            await SelectEnumFiltersGroup("Territory", SearchFilterGroupType.FenceType, _fenceTypes);
        }

        public IMvxAsyncCommand SelectEntertainmentGroupCommand { get; private set; }

        private async Task SelectEntertainmentGroup()
        {
            var title = "Entertainment";
            // The items are the property names themselves, so OnSearchFilterGroupChanged can map
            // selections back with Contains(nameof(...)); both sides use nameof, so renaming a
            // property keeps them in step. Humanize turns the names into labels such as "Family
            // friendly".
            var items = new List<string> { nameof(Fishing), nameof(FamilyFriendly), nameof(HorseRiding), nameof(Excursions) };
            var itemNames = items.Select(x => x.Humanize()).ToList();

            // The indexes are positions in items. Example: with Fishing and Excursions on, the
            // list is [0, 3].
            var preselectedIndexes = new List<int>();
            if (Fishing) preselectedIndexes.Add(items.IndexOf(nameof(Fishing)));
            if (FamilyFriendly) preselectedIndexes.Add(items.IndexOf(nameof(FamilyFriendly)));
            if (HorseRiding) preselectedIndexes.Add(items.IndexOf(nameof(HorseRiding)));
            if (Excursions) preselectedIndexes.Add(items.IndexOf(nameof(Excursions)));

            var request = new SearchFilterGroupRequest
            {
                Title = title,
                GroupType = SearchFilterGroupType.Entertainment,
                GroupItems = items.OfType<object>().ToList(),
                GroupItemNames = itemNames,
                PreselectedIndexes = preselectedIndexes,
            };

            // The navigation result is not read; the selection comes back through the messenger.
            await NavigationService.Navigate<SearchFilterGroupViewModel, SearchFilterGroupRequest>(request);
        }

        public IMvxCommand ResetCommand { get; private set; }

        private void Reset()
        {
            // InitFilter runs with searching on, so each value that actually changes searches. The
            // explicit call after it makes sure a search also runs when every value already
            // matched the default.
            InitFilter(HuntSearchFilter.Default);
            TriggerSearchCommand.Execute();
        }

        public IMvxCommand ShowFiltersCommand { get; private set; }

        private void ShowFilters()
        {
            // Switches between the collapsed and the full filter list; the title names what the
            // next tap will do.
            ShowOnlyMainFilters = !_showOnlyMainFilters;
            ShowFiltersTitle = _showOnlyMainFilters ? "Show more filters" : "Hide filters";
        }

        public IMvxAsyncCommand TriggerSearchCommand { get; }

        private async Task TriggerSearch()
        {
            // Does nothing in subscription modes or while _updateResults is false. The count is
            // cleared before the request and set after it: NoMatches gives 0, otherwise Total.
            // UpdateCloseTitle then shows, for example, "Show 3 hunts". The title is not refreshed
            // before the await, so it shows the previous count while the request runs.
            if (_updateResults && _viewType == SearchFilterViewType.HuntsSearch)
            {
                var newFilter = PrepareSearchFilter();

                _searchResultCount = null;

                var searchResult = await _huntsService.DelayedSearch(newFilter, _pageSize, _orderBy, 500);
                _searchResultCount = !searchResult.NoMatches ? (int?)searchResult.Total : 0;

                UpdateCloseTitle();
            }
        }

        public IMvxCommand SaveFilterCommand { get; private set; }

        private void SaveFilter()
        {
            // The filter is stored in settings and then announced through
            // SearchFilterChangedEvent, with this view model as the sender, so listeners receive
            // the same object that was saved.
            var newFilter = PrepareSearchFilter();

            _settingsService.HuntsFilter = newFilter;
            _messenger.Publish(new SearchFilterChangedEvent(this, newFilter));
        }

        public IMvxAsyncCommand SaveSubscriptionCommand { get; private set; }

        private async Task SaveSubscription()
        {
            var newFilter = PrepareSearchFilter();

            // _subscriptionId comes from the request: a value means the existing subscription is
            // updated, null means a new one is created.
            if (_subscriptionId != null)
                await _subscriptionsService.UpdateSubscription(_subscriptionId.Value, newFilter);
            else
                await _subscriptionsService.CreateSubscription(newFilter);
        }

        public IMvxAsyncCommand<bool> CloseCommand { get; private set; }

        private async Task Close(bool submitResults)
        {
            // EnsureAutoCompleteItemSelected runs on both inputs before anything is saved, so
            // PrepareSearchFilter reads whatever selection they settle on. With submitResults
            // false nothing is saved, and the page closes either way. Search mode saves through
            // the synchronous SaveFilterCommand; subscription modes await the save so it finishes
            // before the page closes.
            Destination.EnsureAutoCompleteItemSelected();
            Species.EnsureAutoCompleteItemSelected();

            if (submitResults)
            {
                if (_viewType == SearchFilterViewType.HuntsSearch)
                    SaveFilterCommand.Execute();
                else
                    await SaveSubscriptionCommand.ExecuteAsync();
            }

            await NavigationService.Close(this);
        }

        private async Task InitAutoCompleteData()
        {
            // Cached data is tried first, and only a null result triggers a reload. If the reload
            // also returns null, the null-conditional passes null lists to both auto-complete view
            // models.
            _autoCompleteData = await _autoCompleteService.GetAutoCompleteData();

            if (_autoCompleteData == null)
                _autoCompleteData = await _autoCompleteService.ReloadAutoCompleteData();

            Destination.UpdateAutoCompleteItems(_autoCompleteData?.Destinations);
            Species.UpdateAutoCompleteItems(_autoCompleteData?.Species);
        }

        private void InitTitle()
        {
            // A view type other than these three leaves Title unset.
            switch (_viewType)
            {
                case SearchFilterViewType.HuntsSearch:
                    Title = "Filters";
                    break;
                case SearchFilterViewType.CreateSubscription:
                    Title = "New subscription";
                    break;
                case SearchFilterViewType.EditSubscription:
                    Title = "Edit subscription";
                    break;
            }
        }

        private void InitShowFilters()
        {
            // Search mode hides the toggle and shows all filters. Subscription modes show the
            // toggle, and the list starts collapsed only when
            // _initFilter.IsSomethingNotNonExcludingDestinationAndSpecies() returns false.
            ShowFiltersEnabled = _viewType != SearchFilterViewType.HuntsSearch;
            ShowOnlyMainFilters = _viewType != SearchFilterViewType.HuntsSearch
                && !_initFilter.IsSomethingNotNonExcludingDestinationAndSpecies();
            ShowFiltersTitle = _showOnlyMainFilters ? "Show more filters" : "Hide filters";
        }

        private void UpdateCloseTitle()
        {
            switch (_viewType)
            {
                case SearchFilterViewType.HuntsSearch:
                    // Humanizer pluralises the noun: "hunt".ToQuantity(1) gives "1 hunt" and
                    // ToQuantity(5) gives "5 hunts".
                    CloseTitle = _searchResultCount == null
                        ? "Close"
                        : _searchResultCount == 0
                            ? "Close (no matches)"
                            : $"Show {"hunt".ToQuantity(_searchResultCount.Value)}";
                    break;
                case SearchFilterViewType.CreateSubscription:
                    CloseTitle = "Add subscription";
                    break;
                case SearchFilterViewType.EditSubscription:
                    CloseTitle = "Save changes";
                    break;
            }
        }

        private void InitFilter(HuntSearchFilter filter, bool triggerSearch = true)
        {
            // Searching is set to the caller's choice for the whole batch and switched back on at
            // the end, so later user edits search even when this pass did not.
            _updateResults = triggerSearch;

            // Both are set so the input shows the destination and PrepareSearchFilter can read it
            // back from SelectedItem.
            Destination.Text = filter.Destination;
            Destination.SelectedItem = filter.Destination;

            // The species list is copied into a new collection, so edits on the page do not touch
            // the incoming filter; a null list becomes an empty collection.
            Species.SelectedItems = filter.Species != null
                ? new MvxObservableCollection<string>(filter.Species)
                : new MvxObservableCollection<string>();

            // Unset nullable options become false and unset counts become 0, so the properties
            // never hold null for these.
            ComboHunt = filter.ComboHunt ?? false;
            DateFrom = filter.From;
            DateTo = filter.To;
            HuntersCount = filter.HuntersCount ?? 0;
            GuestsCount = filter.GuestsCount ?? 0;
            TripsWithDiscount = filter.Discounted ?? false;
            PackageHunts = filter.PackageTour ?? false;
            CancellationHunts = filter.CancellationHunt ?? false;
            NewHunts = filter.NewHuntsOnly ?? false;
            PremiumHunts = filter.PremiumHunt ?? false;
            OtcTagAvailable = filter.OtcTagAvailable ?? false;
            MinPrice = filter.MinPrice.PositiveOnly();
            MaxPrice = filter.MaxPrice.PositiveOnly();

            // The group values go through their setters, so each group count is recomputed here as
            // well.
            Languages = filter.Languages;
            GameClassifications = filter.GameClassifications;
            TourTypes = filter.TourTypes;
            GuidanceTypes = filter.GuidanceTypes;
            TourDifficulties = filter.TourDifficulties;
            FenceTypes = filter.FenceTypes;

            MinDuration = filter.DurationMin.PositiveOnly();
            MaxDuration = filter.DurationMax.PositiveOnly();

            // Each entertainment setter recounts the group, so after these four lines
            // EntertainmentsCount matches the incoming filter.
            Fishing = filter.Fishing ?? false;
            FamilyFriendly = filter.FamilyFriendly ?? false;
            HorseRiding = filter.HorseRiding ?? false;
            Excursions = filter.Excursions ?? false;
            GunRental = filter.GunRental ?? false;
            TransferFromAirport = filter.TransferFromAirport ?? false;
            DisabledFriendly = filter.DisabledFriendly ?? false;

            _updateResults = true;
        }

        private HuntSearchFilter PrepareSearchFilter()
        {
            // Builds a new filter from the current properties. Species is copied with ToList, so
            // the result does not share the page's observable collection, and it stays null when
            // SelectedItems is null. Booleans pass through TrueOnly and numbers through
            // PositiveOnly; InitFilter applies PositiveOnly to prices and durations when reading a
            // filter in.
            var newFilter = new HuntSearchFilter
            {
                Currency = _currency,
                Destination = Destination.SelectedItem.NonEmptyOnly(),
                Species = Species.SelectedItems?.ToList(),

                ComboHunt = ComboHunt.TrueOnly(),
                From = DateFrom,
                To = DateTo,
                HuntersCount = HuntersCount.PositiveOnly(),
                GuestsCount = GuestsCount.PositiveOnly(),
                Discounted = TripsWithDiscount.TrueOnly(),
                PackageTour = PackageHunts.TrueOnly(),
                CancellationHunt = CancellationHunts.TrueOnly(),
                NewHuntsOnly = NewHunts.TrueOnly(),
                PremiumHunt = PremiumHunts.TrueOnly(),
                OtcTagAvailable = OtcTagAvailable.TrueOnly(),
                MinPrice = MinPrice.PositiveOnly(),
                MaxPrice = MaxPrice.PositiveOnly(),

                Languages = Languages,
                GameClassifications = GameClassifications,
                TourTypes = TourTypes,
                GuidanceTypes = GuidanceTypes,
                TourDifficulties = TourDifficulties,
                FenceTypes = FenceTypes,

                DurationMin = MinDuration.PositiveOnly(),
                DurationMax = MaxDuration.PositiveOnly(),

                Fishing = Fishing.TrueOnly(),
                FamilyFriendly = FamilyFriendly.TrueOnly(),
                HorseRiding = HorseRiding.TrueOnly(),
                Excursions = Excursions.TrueOnly(),
                GunRental = GunRental.TrueOnly(),
                TransferFromAirport = TransferFromAirport.TrueOnly(),
                DisabledFriendly = DisabledFriendly.TrueOnly(),
            };

            return newFilter;
        }

        private async Task SelectEnumFiltersGroup<TEnum>(string title, SearchFilterGroupType groupType, TEnum? group)
            where TEnum : struct, Enum
        {
            // The zero value is left out so it never appears as a choice, and the items are sorted
            // by name; GroupItems and the preselected indexes both refer to this sorted order.
            var enumItems = Enum<TEnum>.GetValues(false).Where(x => Convert.ToInt32(x) != 0).OrderBy(x => x.ToString()).ToList();
            var itemNames = enumItems.Select(x => x.Humanize()).ToList();

            var preselectedIndexes = new List<int>();
            if (group != null)
            {
                foreach (var enumItem in enumItems)
                {
                    // HasFlag marks each listed value whose bits are all present in the stored
                    // group. Example: a stored A|B preselects both A and B.
                    if (group.Value.HasFlag(enumItem))
                        preselectedIndexes.Add(enumItems.IndexOf(enumItem));
                }
            }

            var request = new SearchFilterGroupRequest
            {
                Title = title,
                GroupType = groupType,
                GroupItems = enumItems.OfType<object>().ToList(),
                GroupItemNames = itemNames,
                PreselectedIndexes = preselectedIndexes,
            };

            await NavigationService.Navigate<SearchFilterGroupViewModel, SearchFilterGroupRequest>(request);
        }

        private int GetEnumFiltersGroupCount<TEnum>(TEnum? group)
            where TEnum : struct, Enum
        {
            // Counts the same non-zero values that SelectEnumFiltersGroup lists, so this number
            // equals the number of preselected items; a null group gives 0.
            return group == null
                ? 0
                : Enum<TEnum>.GetValues(false).Where(x => Convert.ToInt32(x) != 0)
                    .Count(x => group.Value.HasFlag(x));
        }

        private int GetEntertainmentGroupCount()
        {
            // Example: Fishing and HorseRiding on and the other two off give 2. It reads the
            // backing fields, so it sees the value SetProperty has just stored.
            return (_fishing ? 1 : 0) +
                (_familyFriendly ? 1 : 0) +
                (_horseRiding ? 1 : 0) +
                (_excursions ? 1 : 0);
        }

        private void DestinationAutoCompletePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a notification named SelectedItem searches; notifications for other
            // auto-complete properties, such as the typed text, do not.
            if (e.PropertyName == nameof(Destination.SelectedItem))
                TriggerSearchCommand.Execute();
        }

        private void SpeciesAutoCompletePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Reacts only to notifications named SelectedItems, such as the one raised when
            // InitFilter assigns a new collection.
            if (e.PropertyName == nameof(Species.SelectedItems))
                TriggerSearchCommand.Execute();
        }

        private void OnSearchFilterGroupChanged(SearchFilterGroupChangedEvent e)
        {
            // For each enum group, an empty selection clears the filter to null; otherwise the
            // items of that group's enum type are combined with |, so picks A and C become A|C.
            // The single setter call then searches once.
            if (e.GroupType == SearchFilterGroupType.ForeignLanguages)
                Languages = e.SelectedItems.IsEmpty() ? null : e.SelectedItems.OfType<ForeignLanguages>().Aggregate((x, y) => x | y);
            else if (e.GroupType == SearchFilterGroupType.GameClassification)
                GameClassifications = e.SelectedItems.IsEmpty() ? null : e.SelectedItems.OfType<GameClassification>().Aggregate((x, y) => x | y);
            else if (e.GroupType == SearchFilterGroupType.TourType)
                TourTypes = e.SelectedItems.IsEmpty() ? null : e.SelectedItems.OfType<HuntingMethods>().Aggregate((x, y) => x | y);
            else if (e.GroupType == SearchFilterGroupType.GuidanceType)
                GuidanceTypes = e.SelectedItems.IsEmpty() ? null : e.SelectedItems.OfType<GuidanceType>().Aggregate((x, y) => x | y);
            else if (e.GroupType == SearchFilterGroupType.TourDifficulty)
                TourDifficulties = e.SelectedItems.IsEmpty() ? null : e.SelectedItems.OfType<HuntDifficulty>().Aggregate((x, y) => x | y);
            else if (e.GroupType == SearchFilterGroupType.FenceType)
                FenceTypes = e.SelectedItems.IsEmpty() ? null : e.SelectedItems.OfType<FenceType>().Aggregate((x, y) => x | y);
            else if (e.GroupType == SearchFilterGroupType.Entertainment)
            {
                // Up to four setters change here, so searching is paused while they run and a
                // single search follows instead of up to four.
                _updateResults = false;

                // Membership is tested by property name, because SelectEntertainmentGroup sends
                // those names as the group items.
                Fishing = e.SelectedItems.Contains(nameof(Fishing));
                FamilyFriendly = e.SelectedItems.Contains(nameof(FamilyFriendly));
                HorseRiding = e.SelectedItems.Contains(nameof(HorseRiding));
                Excursions = e.SelectedItems.Contains(nameof(Excursions));

                _updateResults = true;

                TriggerSearchCommand.Execute();
            }
        }
    }
}

/*
 * Runs a paged hunt search screen. It keeps the current filter and sort order, loads the first
 * page through the hunts service, adds more pages as the list scrolls, and shows the results
 * through Hunts, Title and HuntsSearchPanel. Prepare sets the filter and sort from the navigation
 * request or from saved settings, and Initialize then starts the first search. Messenger events
 * for filter, currency and favourite changes either re-run the search or refresh the favourite
 * flags on loaded items. Search and Scroll share _alreadyLoading and _searchGeneration, so a page
 * that arrives after a newer search has started is dropped.
 */
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Api.Models;
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Domain;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Videos;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.HuntDetailsViewModels;
using Selrerix.Hunt.ViewModels.HuntMapViewModels;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Hunt.ViewModels.SubscriptionsViewModels;
using Humanizer;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.HuntSearchViewModels;

public class SearchHuntsViewModel : PageViewModel<SearchHuntsViewRequest>
{
    /// <summary>
    /// Set by ReloadFromBundle when saved state has data; the parameterless Prepare then keeps its
    /// fields instead of reading settings.
    /// </summary>
    private bool _reloaded;
    /// <summary>
    /// Total reported by the last page with matches, or 0 when nothing matched. Scroll stops
    /// loading once Hunts.Count reaches it.
    /// </summary>
    private int _totalCount;
    private const int _pageSize = 20;
    
    private HuntsListPage _firstPage;
    /// <summary>
    /// Ids checked by HuntIsFavorite; null counts as no favourites.
    /// </summary>
    private int[] _favoriteHunts;
    private readonly IHuntsService _huntsService;
    private readonly ICurrencyService _currencyService;
    private readonly ISettingsService _settingsService;
    /// <summary>
    /// Order of the choices in the sort picker; the first entry is the default when no sort type is
    /// saved.
    /// </summary>
    private static readonly IList<SortCategory> Orders = new List<SortCategory> 
    {
        SortCategory.Relevance,
        SortCategory.CreationDate,
        SortCategory.NameInAscendingOrder,
        SortCategory.NameInDescendingOrder
    };
    
    /// <summary>
    /// Loading flag, 0 or 1. Scroll claims it with Interlocked.Exchange so only one extra page
    /// loads at a time; Search sets it whatever its previous value.
    /// </summary>
    private int _alreadyLoading = 0;
    /// <summary>
    /// Incremented by every Search; Scroll compares it before and after its await to detect that a
    /// newer search replaced the list.
    /// </summary>
    private int _searchGeneration = 0;
    private readonly IMvxMessenger _messenger;
    private readonly IMvxViewModelLoader _viewModelLoader;
    private readonly MvxSubscriptionToken _filterChangedEventToken;
    private readonly MvxSubscriptionToken _currencyChangedEventToken;
    private readonly MvxSubscriptionToken _favoriteHuntsEventToken;
    
    public MvxObservableCollection<HuntItemViewModel> Hunts { get; } = new();
    public DataStateViewModel HuntsSearchPanel { get; } = new();
    
    public SearchHuntsViewModel(IHuntsService huntsService, ICurrencyService currencyService,
        ISettingsService settingsService, IMvxMessenger messenger, IMvxViewModelLoader viewModelLoader)
    {
        _huntsService = huntsService;
        _currencyService = currencyService;
        _settingsService = settingsService;
        _messenger = messenger;
        _viewModelLoader = viewModelLoader;
        // The tokens are kept in fields because MvvmCross messenger subscriptions last only while
        // their token is referenced; ViewDestroy disposes them.
        _filterChangedEventToken = _messenger.SubscribeOnMainThread<SearchFilterChangedEvent>(OnSearchFilterChanged);
        _currencyChangedEventToken = _messenger.SubscribeOnMainThread<CurrencyChangedEvent>(OnCurrencyChanged);
        _favoriteHuntsEventToken = _messenger.SubscribeOnMainThread<FavoriteHuntsUpdatedEvent>(OnFavoriteHuntsUpdated);
        SearchCommand = CreateAsyncCommand(Search);
        ScrollCommand = CreateAsyncCommand<int>(Scroll);
        ChangeFiltersCommand = CreateAsyncCommand(ChangeFilters);
        SubscribeFiltersCommand = CreateAsyncCommand(SubscribeFilters);
        ChangeOrderCommand = CreateAsyncCommand(ChangeOrder);
        SelectHuntCommand = CreateAsyncCommand<HuntItemViewModel>(SelectHunt);
        ViewHuntMediaCommand = CreateLongOperationCommand<HuntMediaViewRequest>(ViewHuntMedia);
        ToggleHuntFavoriteCommand = CreateAsyncCommand<HuntItemViewModel>(ToggleHuntFavorite);
        ToggleMapCommand = CreateCommand(ToggleMap);
        // An empty result offers to subscribe to the current filters, and an error offers a retry
        // through SearchCommand.
        HuntsSearchPanel.EmptyMessage = "No hunts found matching your search results. We can create your personal subscription based on your search criteria.";
        HuntsSearchPanel.EmptyCommandTitle = "Subscribe to your search creteria";
        HuntsSearchPanel.EmptyCommand = SubscribeFiltersCommand;
        HuntsSearchPanel.ErrorCommand = SearchCommand;
        // The map view model is loaded on the first read of HuntsMap.Value, with whatever _filter
        // holds at that moment.
        HuntsMap = new Lazy<HuntsMapViewModel>(GetHuntsMapViewModel);
    }

    public Lazy<HuntsMapViewModel> HuntsMap { get; }

    private string _title;
    public string Title
    {
        get => _title;
        private set => SetProperty(ref _title, value);
    }

#region Filter

    public IMvxAsyncCommand SearchCommand { get; private set; }
    /// <summary>
    /// Clears the list and loads page one at offset 0. Incrementing the generation makes any Scroll
    /// page still in flight get discarded. On failure it sets the panel's error state and rethrows;
    /// in every case it releases the loading flag and the reloading state.
    /// </summary>
    private async Task Search()
    {
        try
        {
            Interlocked.Exchange(ref _alreadyLoading, 1);
            Interlocked.Increment(ref _searchGeneration);
            Title = "Searching hunts...";
            Hunts.Clear();
            HuntsSearchPanel.SetReloadingState();
            HuntsListPage pageHunts = await _huntsService.Search(_filter, 0, _pageSize, _orderBy);
            UpdateHunts(pageHunts); 
        }
        catch (Exception e)
        {
            Title = string.Empty;
            HuntsSearchPanel.SetErrorState(e);
            throw;
        }
        finally
        {
            Interlocked.Exchange(ref _alreadyLoading, 0);
            HuntsSearchPanel.ClearReloadingState();
        }
    }
    
    private HuntSearchFilter _filter;
    /// <summary>
    /// Side effects run only when SetProperty reports a change: save, recount, retitle, and forward
    /// to the map. Prepare writes _filter directly and skips them, which is why Initialize calls
    /// the update methods itself.
    /// </summary>
    public HuntSearchFilter Filter
    {
        get => _filter;
        private set
        {
            if (SetProperty(ref _filter, value))
            {
                SaveFilterSettings(_filter);
                UpdateFiltersCount();
                UpdateFilterTitles();
                UpdateHuntsMapFilter();
            }
        }
    }

    private string _filtersMainTitle;
    public string FiltersMainTitle
    {
        get => _filtersMainTitle;
        private set => SetProperty(ref _filtersMainTitle, value);
    }
    
    private string _filtersSecondaryTitle;
    public string FiltersSecondaryTitle
    {
        get => _filtersSecondaryTitle;
        private set => SetProperty(ref _filtersSecondaryTitle, value);
    }
    
    private int _filtersCount;
    public int FiltersCount
    {
        get => _filtersCount;
        private set => SetProperty(ref _filtersCount, value);
    }

     /// <summary>
     /// Used without a request parameter. When state was restored it leaves the fields alone.
     /// Otherwise the sort falls back to Relevance, the filter falls back to
     /// HuntSearchFilter.Default, and the currency is overwritten with the current one.
     /// </summary>
     public override void Prepare()
     {
         base.Prepare();
         if(_reloaded) return;
         _orderBy = _settingsService.HuntsSortType ?? Orders.First();
         _filter = _settingsService.HuntsFilter ?? HuntSearchFilter.Default;
         _filter.Currency = _currencyService.CurrentCurrency;
         _favoriteHunts = _settingsService.FavoriteHuntIds;
     }
     
     /// <summary>
     /// Values from the request take priority; the currency falls back to the current one only when
     /// the request has none.
     /// </summary>
     public override void Prepare(SearchHuntsViewRequest parameter)
     {
         base.Prepare(parameter);
         _orderBy = parameter.SortCategory;
         _filter = parameter.Filter;
         _filter.Currency = parameter.Currency ?? _currencyService.CurrentCurrency;
         _favoriteHunts = _settingsService.FavoriteHuntIds;
     }
     
     protected override void ReloadFromBundle(IMvxBundle state)
     {
         base.ReloadFromBundle(state);
         // A null state or a state with empty data leaves _reloaded unchanged; the ?? false turns
         // the null case into false.
         if(!state?.Data.IsEmpty() ?? false) _reloaded = true;
     }

     /// <summary>
     /// Starts the first search through ExceptionGuardedCall, then builds the count, titles and map
     /// filter from the _filter set in Prepare.
     /// </summary>
     public override Task Initialize()
    {
        ExceptionGuardedCall(Search);
        UpdateFiltersCount();
        UpdateFilterTitles();
        UpdateHuntsMapFilter();
        return base.Initialize();
    }
     
     public override void ViewDestroy(bool viewFinishing = true)
     {
         base.ViewDestroy(viewFinishing);
         // The messenger subscriptions are released only when the view is finishing. After that the
         // view model no longer reacts to filter, currency or favourite events.
         if (!viewFinishing) return;
         _filterChangedEventToken?.Dispose();
         _currencyChangedEventToken?.Dispose();
         _favoriteHuntsEventToken?.Dispose();
     }

    public IMvxAsyncCommand<int> ScrollCommand { get; private set; }
    /// <summary>
    /// Loads the next page when the visible row is within 10 rows of the end. With the page size of
    /// 20 and 20 loaded rows the threshold is row 10; with 45 loaded rows it is row 35. The next
    /// offset is Hunts.Count.
    /// </summary>
    private async Task Scroll(int rowIndex)
    {
        // Also returns when a search found nothing, since both counts are then 0.
        if(Hunts.Count == _totalCount) return;
        var thresholdRow = Math.Max(_pageSize, Hunts.Count) - 10;
        if(rowIndex < thresholdRow) return;
        // Exchange returns the old value, so only a caller that finds the flag at 0 loads a page.
        if(Interlocked.Exchange(ref _alreadyLoading, 1) == 0)
        {
            var generation = _searchGeneration;
            try
            {
                HuntsListPage pageHunts = await _huntsService.Search(_filter, Hunts.Count, _pageSize, OrderBy);
                if (generation == _searchGeneration) UpdateHunts(pageHunts);
            }
            finally
            {
                // If a newer Search started meanwhile, that search owns the flag, so this call
                // leaves it alone.
                if (generation == _searchGeneration) Interlocked.Exchange(ref _alreadyLoading, 0);
            }
        }
    }

    private bool _mapVisible;
    public bool MapVisible
    {
        get => _mapVisible;
        private set => SetProperty(ref _mapVisible, value);
    }

    public IMvxAsyncCommand ChangeFiltersCommand { get; private set; }
    private async Task ChangeFilters()
    {
        // The current total is passed to the filter screen with the filter and sort order.
        var request = new SearchFilterViewRequest(_filter, _orderBy, _totalCount);
        await NavigationService.Navigate<SearchFilterViewModel, SearchFilterViewRequest>(request);
    }

    public IMvxAsyncCommand SubscribeFiltersCommand { get; private set; }
    private async Task SubscribeFilters()
    {
        var request = new SubscribeViewRequest
        {
            Filter = _filter
        };
        await NavigationService.Navigate<SubscribeViewModel, SubscribeViewRequest>(request);
    }

    private SortCategory _orderBy;
    public SortCategory OrderBy
    {
        get => _orderBy;
        private set
        {
            // A changed sort order immediately re-runs the search from page one.
            if (SetProperty(ref _orderBy, value))
            {
                SearchCommand.Execute();
            }
        }
    }

    public IMvxAsyncCommand ChangeOrderCommand { get; private set; }
    private async Task ChangeOrder()
    {
        // Enum values are shown in humanized form and the chosen text is dehumanized back. This
        // relies on the two conversions round-tripping. A null choice means no selection and
        // changes nothing.
        List<string> items = Orders.Select(x => x.Humanize()).ToList();
        var preselectedItem = OrderBy.Humanize();
        var newOrderName = await UserInteraction.SelectItemFromSmallList(items, preselectedItem, "Sort by");
        if (newOrderName != null)
        {
            OrderBy = newOrderName.DehumanizeTo<SortCategory>();
            _settingsService.HuntsSortType = OrderBy;
        }
    }

    private void SaveFilterSettings(HuntSearchFilter filter)
    {
        // An empty filter is saved as null, so the next parameterless Prepare falls back to
        // HuntSearchFilter.Default.
        _settingsService.HuntsFilter = !filter.IsEmpty() ? filter : null;
    }
    
    private void UpdateFiltersCount()
    {
        FiltersCount = _filter.ConditionsCount();    
    }
    
    /// <summary>
    /// Example: Destination "Texas", Species ["Deer"], no From, DurationMin 3, HuntersCount 2,
    /// GuestsCount 0 gives the main title "Texas • Deer" and the secondary title "Any date • 3 days
    /// • 2 hunters".
    /// </summary>
    private void UpdateFilterTitles()
    {
        List<string> mainTitles = new List<string>();
        if (!_filter.Destination.IsEmpty()) mainTitles.Add(_filter.Destination);
        if (!_filter.Species.IsEmpty()) mainTitles.AddRange(_filter.Species);
        List<string> secondaryTitles = new List<string>();
        if (_filter.From != null)
        {
            secondaryTitles.Add(_filter.From!.Value.ToString("MMM d"));
        }
        else
        {
            secondaryTitles.Add($"Any date");
        }
        if (_filter.DurationMin != null || _filter.DurationMax != null)
        {
            // Shows the minimum duration when it is set, otherwise the maximum.
            secondaryTitles.Add("day".ToQuantity((_filter.DurationMin ?? _filter.DurationMax)!.Value));
        }
        else
        {
            secondaryTitles.Add($"Any duration");
        }
        // The counts are nullable, and a null count compares as not greater than 0.
        if (_filter.HuntersCount > 0 || _filter.GuestsCount > 0)
        {
            if(_filter.HuntersCount > 0)
                secondaryTitles.Add("hunter".ToQuantity(_filter.HuntersCount!.Value));
            if(_filter.GuestsCount > 0)
                secondaryTitles.Add("guest".ToQuantity(_filter.GuestsCount!.Value));
        }
        else
        {
            secondaryTitles.Add("Add hunters");
        }
        FiltersMainTitle = !mainTitles.IsEmpty() ? string.Join(" • ", mainTitles) : "Where to?";
        FiltersSecondaryTitle = string.Join(" • ", secondaryTitles);
    }

#endregion
    
#region Actions

    public IMvxAsyncCommand<HuntItemViewModel> SelectHuntCommand { get; private set; }
    private async Task SelectHunt(HuntItemViewModel hunt)
    {
        var huntDetailsRequest = new HuntDetailsViewRequest(hunt.Hunt, _filter);
        await NavigationService.Navigate<HuntDetailsViewModel, HuntDetailsViewRequest>(huntDetailsRequest);
    }

    public IMvxAsyncCommand<HuntMediaViewRequest> ViewHuntMediaCommand { get; private set; }
    /// <summary>
    /// Videos come first and photos after them, so MediaIndex points into the combined list. With 2
    /// videos, photo 0 is at index 2. A null video or photo list counts as empty.
    /// </summary>
    private async Task ViewHuntMedia(HuntMediaViewRequest mediaRequest)
    {
        IList<VideoDto> huntVideos = mediaRequest.Hunt.Videos ?? new List<VideoDto>();
        IList<string> huntImages = await _huntsService.GetHuntPhotos(mediaRequest.Hunt.Id) ?? new List<string>();
        var huntMedia = huntVideos.Select(x => new MediaGalleryItem(x)).Concat(huntImages.Select(x => new MediaGalleryItem(x))).ToList();
        int startIndex = mediaRequest.MediaIndex;
        var mediaGalleryRequest = new MediaGalleryViewRequest(huntMedia, startIndex);
        await NavigationService.Navigate<MediaGalleryViewModel, MediaGalleryViewRequest>(mediaGalleryRequest);
    }

    public IMvxAsyncCommand<HuntItemViewModel> ToggleHuntFavoriteCommand { get; private set; }
    /// <summary>
    /// Decides add or remove from _favoriteHunts. Nothing here changes that set; loaded items are
    /// re-flagged only in OnFavoriteHuntsUpdated.
    /// </summary>
    private async Task ToggleHuntFavorite(HuntItemViewModel hunt)
    {
        if (HuntIsFavorite(hunt.Hunt.Id))
            await _huntsService.RemoveHuntsFromFavorites(new[] { hunt.Hunt.Id });
        else
            await _huntsService.AddHuntToFavorites(hunt.Hunt.Id);
    }

    public IMvxCommand ToggleMapCommand { get; private set; }
    private void ToggleMap()
    {
        MapVisible = !_mapVisible;
    }

#endregion

#region Map
/// <summary>
/// Loads the map view model with the current filter as its parameter and no saved state.
/// </summary>
private HuntsMapViewModel GetHuntsMapViewModel()
{
    var request = new MvxViewModelRequest<HuntsMapViewModel>();
    return (HuntsMapViewModel)_viewModelLoader.LoadViewModel(request, _filter, null);
}

private void UpdateHuntsMapFilter()
{
    // Forwards the filter only if the map already exists; a map created later picks up _filter
    // when it is built.
    if(HuntsMap.IsValueCreated) HuntsMap.Value.ChangeFiltersCommand.Execute(_filter);
}
#endregion

#region Utils

    /// <summary>
    /// Appends a page to Hunts; clearing happens in Search. A no-match page sets the total to 0 and
    /// switches the panel to its empty state. Title uses the server total, so a total of 37 shows
    /// "37 hunts" and a total of 1 shows "1 hunt".
    /// </summary>
    private void UpdateHunts(HuntsListPage pageHunts)
    {
        if (!pageHunts.NoMatches)
        {
            _totalCount = pageHunts.Total;
            var favoriteHuntIds = _settingsService.FavoriteHuntIds;
            // The items are built lazily, during AddRange, with flags from _favoriteHunts.
            IEnumerable<HuntItemViewModel> hunts = pageHunts.Items.Select(x => new HuntItemViewModel(x, HuntIsFavorite(x.Id), ViewHuntMediaCommand, ToggleHuntFavoriteCommand));
            if (pageHunts.Offset == 0) _firstPage = pageHunts;
            Hunts.AddRange(hunts);
            Title = "hunt".ToQuantity(pageHunts.Total);
            HuntsSearchPanel.ClearEmptyState();
        }
        else
        {
            _totalCount = 0;
            _firstPage = pageHunts;
            Title = "No hunts";
            HuntsSearchPanel.SetEmptyState();
        }
    }

    private bool HuntIsFavorite(int id)
    {
        return _favoriteHunts?.Contains(id) ?? false;
    }
    
    private void OnSearchFilterChanged(SearchFilterChangedEvent e)
    {
        // Goes through the Filter setter to save and update the titles, then searches even if the
        // filter object is unchanged.
        Filter = e.Filter;
        SearchCommand.Execute();
    }
    
    private void OnCurrencyChanged(CurrencyChangedEvent e)
    {
        // Changes the current filter in place without the Filter setter, so saving, titles and the
        // map are not updated before the search.
        Filter.Currency = e.Currency;
        SearchCommand.Execute();
    }

    private void OnFavoriteHuntsUpdated(FavoriteHuntsUpdatedEvent e)
    {
        // Replaces the favourite set and recomputes the flag on each loaded item.
        _favoriteHunts = e.FavoriteHuntIds;
        foreach (var hunt in Hunts)
        {
            hunt.UpdateFavorite(HuntIsFavorite(hunt.Hunt.Id));
        }
    }

#endregion
}

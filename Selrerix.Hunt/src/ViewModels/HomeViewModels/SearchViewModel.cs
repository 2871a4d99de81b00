/*
 * Runs the home search screen. The typed filter is matched case-insensitively as a prefix against
 * cached autocomplete destinations and species, and the matches are shown as results. The
 * autocomplete data is loaded on Initialize and refreshed whenever a reload event reports success,
 * which also reruns the current search. Choosing a result or the nearby option builds a hunt
 * search request with the current currency and opens the hunt search page as a child. Matching
 * runs on a background task, while the results list and the empty flag are changed only on the
 * main thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Commands.Dictionaries;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.HuntSearchViewModels;
using Selrerix.Mobile.Extensions;
using Selrerix.Mobile.Infrastructure;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.HomeViewModels
{
    public class SearchViewModel: PageViewModel
    {
        /// <summary>
        /// Shared by the loader, the reload handler and Search; it is null until loaded, and while
        /// it is null every search clears the results.
        /// </summary>
        private GetSearchDictionariesResponse _autoCompleteData;
        private readonly IAutoCompleteService _autoCompleteService;
        private readonly ISettingsService _settingsService;
        private readonly ICurrencyService _currencyService;
        private readonly IMvxMessenger _messenger;
        private readonly MvxSubscriptionToken _autoCompleteReloadToken;
        private string _filter;
        /// <summary>
        /// Starts true because the result list starts empty.
        /// </summary>
        private bool _searchResultsEmpty = true;

        public MvxObservableCollection<SearchItemViewModel> SearchResults { get; }
            = new MvxObservableCollection<SearchItemViewModel>();

        public SearchViewModel(IAutoCompleteService autoCompleteService,
            ISettingsService settingsService,
            ICurrencyService currencyService,
            IMvxMessenger messenger)
        {
            _autoCompleteService = autoCompleteService;
            _settingsService = settingsService;
            _currencyService = currencyService;
            _messenger = messenger;

            ShowNearbyHuntsCommand = CreateAsyncCommand(ShowNearbyHunts);
            SelectSearchResultCommand = CreateAsyncCommand<SearchItemViewModel>(SelectSearchResult);
            CloseCommand = CreateAsyncCommand(Close);

            _autoCompleteReloadToken
                = _messenger.SubscribeOnMainThread<AutoCompleteDataReloadEvent>(OnAutoCompleteDataReload);
        }

        public string Filter
        {
            get => _filter;
            set
            {
                // Only a changed value reruns the search, which is started without being awaited.
                if (SetProperty(ref _filter, value))
                    Search();
            }
        }

        public bool SearchResultsEmpty
        {
            get => _searchResultsEmpty;
            private set => SetProperty(ref _searchResultsEmpty, value);
        }

        public override Task Initialize()
        {
            ExceptionGuardedCall(InitAutoCompleteData);
        
            return base.Initialize();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            if (!viewFinishing)
                return;
            // Releasing the token stops reload events from reaching a finished screen.
            _autoCompleteReloadToken?.Dispose();
        }

        public IMvxAsyncCommand ShowNearbyHuntsCommand { get; private set; }

        private async Task ShowNearbyHunts()
        {
            // Nearby hunts use the default filter sorted by distance, while picking a result sorts
            // by rating.
            SearchHuntsViewRequest huntsViewRequest = new SearchHuntsViewRequest
            {
                Filter = HuntSearchFilter.Default,
                Currency = _currencyService.CurrentCurrency,
                SortCategory = SortCategory.Distance
            };

            await NavigationService.Navigate<SearchHuntsViewModel, SearchHuntsViewRequest>(
                huntsViewRequest, PresentationHelper.ChildPresentaion);
        }

        public IMvxAsyncCommand<SearchItemViewModel> SelectSearchResultCommand { get; private set; }

        private async Task SelectSearchResult(SearchItemViewModel item)
        {
            HuntSearchFilter filter = HuntSearchFilter.Default;

            // A destination result fills the destination filter; any other type fills species with
            // a list holding only that name.
            if (item.ItemType == SearchItemType.Destination)
                filter.Destination = item.Title.Text;
            else
                filter.Species = new[] { item.Title.Text }.ToList();
        
            SearchHuntsViewRequest huntsViewRequest = new SearchHuntsViewRequest
            {
                Filter = filter,
                Currency = _currencyService.CurrentCurrency,
                SortCategory = SortCategory.Rating
            };

            await NavigationService.Navigate<SearchHuntsViewModel, SearchHuntsViewRequest>(
                huntsViewRequest, PresentationHelper.ChildPresentaion);
        }

        public IMvxAsyncCommand CloseCommand { get; private set; }

        private async Task Close()
        {
            await NavigationService.Close(this);
        }

        private async Task InitAutoCompleteData()
        {
            // Uses the stored data when present and asks for a reload only when none is returned.
            _autoCompleteData = await _autoCompleteService.GetAutoCompleteData();

            if (_autoCompleteData == null)
                _autoCompleteData = await _autoCompleteService.ReloadAutoCompleteData();
        }

        private async Task UpdateAutoCompleteData()
        {
            _autoCompleteData = await _autoCompleteService.GetAutoCompleteData();

            // Refresh current search result when got new data
            await Search();
        }

        private async Task Search()
        {
            await Task.Run(() =>
            {               
                IEnumerable<SearchItemViewModel> filteredItems;
            
                // An empty or null filter, or no data yet, clears the results and marks them
                // empty.
                if (_autoCompleteData == null || string.IsNullOrEmpty(_filter))
                {
                    AsyncDispatcher.ExecuteOnMainThreadAsync(() =>
                    {
                        SearchResults.Clear();
                        SearchResultsEmpty = true;
                    }, true);
                }
                else
                {
                    // A null list yields an empty list, so a dictionary missing one kind still
                    // returns the other kind's matches.
                    var filteredDestinationItems = _autoCompleteData.Destinations?
                        .Where(x => x.StartsWith(_filter, StringComparison.InvariantCultureIgnoreCase))
                        .Select(x => new Tuple<string, SearchItemType>(x, SearchItemType.Destination))
                        .ToList() ?? new List<Tuple<string, SearchItemType>>();

                    var filteredSpeciesItems = _autoCompleteData.Species?
                        .Where(x => x.StartsWith(_filter, StringComparison.InvariantCultureIgnoreCase))
                        .Select(x => new Tuple<string, SearchItemType>(x, SearchItemType.Animal))
                        .ToList() ?? new List<Tuple<string, SearchItemType>>();

                    // Shorter names come first and ties are alphabetical: with filter "el", "Elk"
                    // (one extra letter) comes before "Elephant" (six extra letters).
                    filteredItems = filteredDestinationItems
                        .Concat(filteredSpeciesItems)
                        .OrderBy(x => x.Item1.Length - _filter.Length)
                        .ThenBy(x => x.Item1)
                        .Select(x => new SearchItemViewModel(x.Item1, _filter, x.Item2));

                    // filteredItems is a deferred query, so the matching and item creation happen
                    // when the main-thread callback enumerates it.
                    AsyncDispatcher.ExecuteOnMainThreadAsync(() =>
                    {
                        SearchResultsEmpty = filteredItems.IsEmpty();
                        SearchResults.SwitchTo(filteredItems);
                    }, true);
                }
            });
        }

        private void OnAutoCompleteDataReload(AutoCompleteDataReloadEvent eventInfo)
        {
            // Reloads still in progress or ending in error are ignored, which leaves the previous
            // data and results in place.
            if (!eventInfo.IsReloading && !eventInfo.IsError)
                UpdateAutoCompleteData();
        }
    }
}

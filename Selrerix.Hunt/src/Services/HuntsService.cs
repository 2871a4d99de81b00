/*
 * Passes hunt search, details, photos, reviews, pricing, testimonials and favorites calls through
 * to the web API. Search, map search and price each have a debounced form. Each form keeps its own
 * CancellationTokenSource, and every new call cancels the previous source and waits before
 * requesting, so in a burst only the last call reaches the server. GetPrice and DelayedGetPrice
 * share one source, so either call cancels the other's pending request. Favorite hunt ids are
 * mirrored in settings as a sorted or appended array, or null when empty, and every stored change
 * publishes FavoriteHuntsUpdatedEvent. Login with a hunter role re-syncs favorites from the
 * server, and logout clears them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Api.Models.FavoriteTours;
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Api.Models.Reviews;
using Selrerix.Hunt.Commands.Hunts;
using Selrerix.Hunt.Commands.Reviews;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Dto.Bookings;
using Selrerix.Hunt.Infrastructure;
using Selrerix.Mobile.Extensions;
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.Services
{
    public class HuntsService : IHuntsService
    {
        /// <summary>
        /// Each field holds the source of the latest pending call of its kind and is replaced on
        /// every call of that kind.
        /// </summary>
        private CancellationTokenSource _searchCancellation;
        private CancellationTokenSource _searchMapCancellation;
        /// <summary>
        /// Shared by GetPrice and DelayedGetPrice.
        /// </summary>
        private CancellationTokenSource _priceCancellation;

        private readonly IWebApiService _webApiService;
        private readonly ISettingsService _settingsService;
        private readonly IMvxMessenger _messenger;
        private readonly MvxSubscriptionToken _loggedInEventToken;
        private readonly MvxSubscriptionToken _loggedOutEventToken;

        public HuntsService(IWebApiService webApiService, ISettingsService settingsService, IMvxMessenger messenger)
        {
            _webApiService = webApiService;
            _settingsService = settingsService;
            _messenger = messenger;

            // Both tokens are kept in fields so the weak subscriptions stay active while the
            // service lives.
            _loggedInEventToken = _messenger.SubscribeOnMainThread<LoggedInEvent>(OnUserLoggedIn, MvxReference.Weak, null, false);
            _loggedOutEventToken = _messenger.SubscribeOnMainThread<LoggedOutEvent>(OnUserLoggedOut, MvxReference.Weak, null, false);
        }

        public Task<HuntsListPage> Search(HuntSearchFilter filter, int offset, int count, SortCategory sort)
        {
            // Not debounced; it passes null for the cancellation argument and never cancels the
            // pending debounced search.
            return _webApiService.GetHunts(filter, offset, count, sort, null);
        }

        public Task<IList<HuntMapMarker>> SearchOnMap(HuntSearchFilter filter = null)
        {
            return _webApiService.GetMapHunts(filter, null);
        }

        /// <summary>
        /// Example: calls at 0 ms and 200 ms with the default 500 ms delay. The first call's
        /// Task.Delay is cancelled and its task ends cancelled. The second call requests at about
        /// 700 ms. The debounced search always asks for the first page (offset 0).
        /// </summary>
        public Task<HuntsListPage> DelayedSearch(HuntSearchFilter filter, int count, SortCategory sort, int millisecondsDelay = 500)
        {
            if (_searchCancellation != null)
            {
                // Cancel runs before Dispose so the earlier call's pending delay or request is
                // told to stop before its source is released.
                _searchCancellation.Cancel();
                _searchCancellation.Dispose();
            }

            _searchCancellation = new CancellationTokenSource();
            return DelayedSearchAsync(filter, count, sort, millisecondsDelay, _searchCancellation.Token);
        }

        public Task<IList<HuntMapMarker>> DelayedSearchOnMap(HuntSearchFilter filter, int millisecondsDelay = 500)
        {
            if (_searchMapCancellation != null)
            {
                _searchMapCancellation.Cancel();
                _searchMapCancellation.Dispose();
            }

            // A new source is created on every call, including the first, when there is nothing to
            // cancel.
            _searchMapCancellation = new CancellationTokenSource();
            return DelayedSearchOnMapAsync(filter, millisecondsDelay, _searchMapCancellation.Token);
        }

        public Task<HuntDetails> GetDetails(int huntId, HuntSearchFilter filter)
        {
            return _webApiService.GetHuntDetails(huntId, filter);
        }

        public Task<IList<string>> GetHuntPhotos(int huntId)
        {
            return _webApiService.GetHuntPhotos(huntId);
        }

        public Task<IList<Review>> GetHuntReviews(int huntId)
        {
            return _webApiService.GetHuntReviews(huntId);
        }

        /// <summary>
        /// Not delayed, but it still cancels any pending GetPrice or DelayedGetPrice request before
        /// starting its own.
        /// </summary>
        public Task<HuntPrice> GetPrice(BookingParameters bookingParameters)
        {
            _priceCancellation?.Cancel();
            _priceCancellation?.Dispose();
            _priceCancellation = new CancellationTokenSource();
            return _webApiService.GetPrice(bookingParameters, _priceCancellation.Token);
        }

        /// <summary>
        /// Not debounced or cancellable. It copies the DTO fields into the request and also passes
        /// HuntId separately to the API call.
        /// </summary>
        public Task<CalculateHuntPriceResponse> GetHuntPrice(NewBookingParametersDto bookingParameters)
        {
            var request = new CalculateHuntPriceRequest
            {
                Currency = bookingParameters.Currency,
                HuntId = bookingParameters.HuntId,
                ArrivalDate = bookingParameters.ArrivalDate,
                DepartureDate = bookingParameters.DepartureDate,
                NumberOfPackages = bookingParameters.NumberOfPackages,
                HuntersCount = bookingParameters.HuntersCount,
                GuestsCount = bookingParameters.GuestsCount,
                SelectedAccommodationId = bookingParameters.SelectedAccommodationId,
                SpeciesOrder = bookingParameters.SpeciesOrder,
                VoucherCode = bookingParameters.VoucherCode,
                ExtraPaidServices = bookingParameters.ExtraPaidServices
            };

            return _webApiService.GetHuntPrice(bookingParameters.HuntId, request);
        }

        public Task<HuntPrice> DelayedGetPrice(BookingParameters bookingParameters, int millisecondsDelay = 500)
        {
            _priceCancellation?.Cancel();
            _priceCancellation?.Dispose();
            _priceCancellation = new CancellationTokenSource();
            return DelayedGetPriceAsync(bookingParameters, millisecondsDelay, _priceCancellation.Token);
        }

        /// <summary>
        /// Compares ids after sorting, so order differences alone don't trigger an update. For
        /// example, server ids [5,2] against stored [2,5] leave settings untouched with no event. A
        /// null server list and null settings both become empty arrays and compare equal. The
        /// server list is returned as received, even if it is null.
        /// </summary>
        public async Task<IList<HuntSearchResult>> GetAndSyncFavoriteHunts()
        {
            IList<HuntSearchResult> hunts = await _webApiService.GetFavoriteHunts();

            int[] favoriteHuntIds = hunts?.Select(x => x.Id).OrderBy(x => x).ToArray() ?? new int[0];
            int[] currentFavoriteHuntIds = _settingsService.FavoriteHuntIds?.OrderBy(x => x).ToArray() ?? new int[0];

            if (!currentFavoriteHuntIds.SequenceEqual(favoriteHuntIds))
            {
                // An empty server list is stored as null, not as an empty array.
                _settingsService.FavoriteHuntIds = !favoriteHuntIds.IsEmpty() ? favoriteHuntIds : null;
                _messenger.Publish(new FavoriteHuntsUpdatedEvent(this, _settingsService.FavoriteHuntIds));
            }

            return hunts;
        }

        public async Task<bool> GetHuntIsFavorite(int huntId)
        {
            IsFavoriteResponse response = await _webApiService.GetHuntIsFavorite(huntId);
            return response.IsFavorite;
        }

        /// <summary>
        /// The server call runs first, so if it throws, settings are unchanged and no event is
        /// sent. An id already present is not added twice, but the event is still published.
        /// </summary>
        public async Task AddHuntToFavorites(int huntId)
        {
            await _webApiService.AddHuntToFavorites(new AddTourToFavoritesRequest { TourId = huntId });

            List<int> favoriteHuntIds = _settingsService.FavoriteHuntIds?.ToList() ?? new List<int>();
            if (!favoriteHuntIds.Contains(huntId))
            {
                favoriteHuntIds.Add(huntId);
            }

            _settingsService.FavoriteHuntIds = !favoriteHuntIds.IsEmpty() ? favoriteHuntIds.ToArray() : null;
            _messenger.Publish(new FavoriteHuntsUpdatedEvent(this, _settingsService.FavoriteHuntIds));
        }

        /// <summary>
        /// The server call runs first. When there are no local favorites, the method returns
        /// without publishing an event. Otherwise each given id that is present is removed, and the
        /// remaining list is stored, or null if it is empty.
        /// </summary>
        public async Task RemoveHuntsFromFavorites(int[] huntIds)
        {
            await _webApiService.RemoveHuntsFromFavorites(new DeleteTourFromFavoritesRequest { TourIds = huntIds });

            List<int> favoriteHuntIds = _settingsService.FavoriteHuntIds?.ToList();
            if (favoriteHuntIds.IsEmpty())
            {
                return;
            }

            foreach (int huntId in huntIds)
            {
                if (favoriteHuntIds.Contains(huntId))
                {
                    favoriteHuntIds.Remove(huntId);
                }
            }

            _settingsService.FavoriteHuntIds = !favoriteHuntIds.IsEmpty() ? favoriteHuntIds.ToArray() : null;
            _messenger.Publish(new FavoriteHuntsUpdatedEvent(this, _settingsService.FavoriteHuntIds));
        }

        public async Task<GetTestimonialsResponse> GetTestimonials()
        {
            var request = new GetTestimonialsRequest();
            return await _webApiService.GetTestimonials(request);
        }

        /// <summary>
        /// Called on logout, so a signed-out user has no stored favorite ids, and listeners receive
        /// null.
        /// </summary>
        private void ClearFavoriteHunts()
        {
            _settingsService.FavoriteHuntIds = null;
            _messenger.Publish(new FavoriteHuntsUpdatedEvent(this, _settingsService.FavoriteHuntIds));
        }

        private async Task<HuntsListPage> DelayedSearchAsync(HuntSearchFilter filter, int count, SortCategory sort, int millisecondsDelay, CancellationToken cancellationToken)
        {
            // A cancelled token makes Task.Delay throw, so a superseded call never sends its
            // request and its task ends cancelled.
            await Task.Delay(millisecondsDelay, cancellationToken);
            return await _webApiService.GetHunts(filter, 0, count, sort, cancellationToken);
        }

        private async Task<IList<HuntMapMarker>> DelayedSearchOnMapAsync(HuntSearchFilter filter, int millisecondsDelay, CancellationToken cancellationToken)
        {
            await Task.Delay(millisecondsDelay, cancellationToken);
            return await _webApiService.GetMapHunts(filter, cancellationToken);
        }

        private async Task<HuntPrice> DelayedGetPriceAsync(BookingParameters bookingParameters, int millisecondsDelay, CancellationToken cancellationToken)
        {
            await Task.Delay(millisecondsDelay, cancellationToken);
            return await _webApiService.GetPrice(bookingParameters, cancellationToken);
        }

        private void OnUserLoggedIn(LoggedInEvent e)
        {
            // Only users with the hunter role are synced. The sync runs unawaited, and its
            // failures are passed to HandleException.
            if (UserRoleExtentions.ContainsHunterRole(e.Roles))
            {
                ((Task)GetAndSyncFavoriteHunts()).HandleException(null, null, false);
            }
        }

        private void OnUserLoggedOut(LoggedOutEvent e)
        {
            ClearFavoriteHunts();
        }
    }
}

/*
 * Keeps the hunter's subscriptions from the remote API in a local database table. Each cloud read
 * replaces the stored copy, recomputes the subscription counter in settings and publishes
 * SubscriptionsDataUpdatedEvent. Cache reads serve the stored copy without any network call.
 * Create, update and delete call the API and then start a cloud reload without awaiting it.
 * Messenger handlers registered in the constructor reload on a hunter login, and on logout they
 * clear the storage, recompute the counter and publish the update event.
 */
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Commands.Subscriptions.Hunter;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Infrastructure;
using Selrerix.Hunt.Infrastructure.DataUnits;
using Selrerix.Mobile.Extensions;
using Selrerix.Mobile.Services;
using MvvmCross.Plugin.Messenger;
using System.Linq;
using System.Threading.Tasks;

namespace Selrerix.Hunt.Services
{
    public class SubscriptionsService : ISubscriptionsService
    {
        private readonly IAuthenticationService _authenticationService;
        private readonly IAccountService _accountService;
        private readonly IDatabaseService _databaseService;
        private readonly IWebApiService _webApiService;
        private readonly ISettingsService _settingsService;
        private readonly IMvxMessenger _messenger;

        /// <summary>
        /// MvvmCross messenger subscriptions are weak by default and last only while their token is
        /// referenced. Keeping the tokens in fields keeps the login and logout handlers alive for
        /// as long as this service exists.
        /// </summary>
        private readonly MvxSubscriptionToken _loggedInEventToken;
        private readonly MvxSubscriptionToken _loggedOutEventToken;

        public SubscriptionsService(
            IAuthenticationService authenticationService,
            IAccountService accountService,
            IDatabaseService databaseService,
            IWebApiService webApiService,
            ISettingsService settingsService,
            IMvxMessenger messenger)
        {
            _authenticationService = authenticationService;
            _accountService = accountService;
            _databaseService = databaseService;
            _webApiService = webApiService;
            _settingsService = settingsService;
            _messenger = messenger;

            _loggedInEventToken = _messenger.SubscribeOnMainThread<LoggedInEvent>(OnUserLoggedIn);
            _loggedOutEventToken = _messenger.SubscribeOnMainThread<LoggedOutEvent>(OnUserLoggedOut);
        }

        public async Task<GetSubscriptionsResponse> GetSubscriptions(DataReadMode readMode, int? index = default, int? size = default)
        {
            // cache read mode
            if (readMode == DataReadMode.Cache)
            {
                var cachedSubscriptions = await GetSubscriptionsFromStorage();
                return new GetSubscriptionsResponse()
                {
                    Items = cachedSubscriptions?.ToList(),
                    PageIndex = default,
                    PageSize = cachedSubscriptions?.Count() ?? default,
                    TotalCount = cachedSubscriptions?.Count() ?? default,
                };
            }

            // cloud read mode
            var request = new GetSubscriptionsRequest()
            {
                PageIndex = index,
                PageSize = size ?? int.MaxValue,
            };
            var subscriptions = await _webApiService.GetHunterSubscriptions(request);
            // The fetched page replaces the whole stored set, so a cloud call with a small size
            // leaves only that page in storage. The counter is then recounted from the stored rows
            // rather than taken from TotalCount. The event is published last, so listeners see the
            // new storage and count.
            await UpdateSubscriptionsInStorage(subscriptions.Items);
            await UpdateSubscriptionsCounter();
            RiseSubscriptionsDataUpdated();
            return subscriptions;
        }

        /// <summary>
        /// Single reads and the search filter details go straight to the API, without touching
        /// storage, the counter or the messenger.
        /// </summary>
        public Task<GetSubscriptionResponse> GetSubscription(int subscriptionId)
        {
            var request = new GetSubscriptionRequest();
            return _webApiService.GetHunterSubscription(subscriptionId, request);
        }

        public Task<Commands.SearchFilters.GetSearchFilterDetailsResponse> GetSearchFilterDetails(Selrerix.Hunt.Api.Models.Hunts.HuntSearchFilter filter)
        {
            var request = new Commands.SearchFilters.GetSearchFilterDetailsRequest()
            {
                SearchFilter = filter.ConvertToSearchFilterDto()
            };
            return _webApiService.GetSearchFilterDetails(request);
        }

        /// <summary>
        /// The reload started after the API call is not awaited. The method returns once the API
        /// call succeeds, before storage, the counter and the event are refreshed. If the API call
        /// fails, the exception reaches the caller and no reload starts. Update and delete follow
        /// the same pattern.
        /// </summary>
        public async Task CreateSubscription(HuntSearchFilter filter, string email = null, string name = null, string timezoneId = null, string currencyIso3Code = null, string localeIso2Code = null)
        {
            var request = new CreateSubscriptionRequest()
            {
                SearchFilter = filter.ConvertToSearchFilterDto(),
                Email = email,
                FirstName = name,
                TimezoneId = timezoneId,
                CurrencyIso3Code = currencyIso3Code,
                LocaleIso2Code = localeIso2Code
            };
            await _webApiService.CreateHunterSubscription(request);
            ReloadSubscriptions();
        }

        public async Task UpdateSubscription(int subscriptionId, HuntSearchFilter filter)
        {
            var request = new UpdateSubscriptionRequest()
            {
                SearchFilter = filter.ConvertToSearchFilterDto()
            };
            await _webApiService.UpdateHunterSubscription(subscriptionId, request);
            ReloadSubscriptions();
        }

        public async Task DeleteSubscription(int subscriptionId)
        {
            await _webApiService.DeleteHunterSubscription(subscriptionId, null);
            ReloadSubscriptions();
        }

        private async Task<System.Collections.Generic.IEnumerable<GetSubscriptionsResponse.SubscriptionDto>> GetSubscriptionsFromStorage()
        {
            var subscriptionsUnits = await _databaseService.HunterSubscriptions.All();
            return subscriptionsUnits?.Select(x => x.ToModel());
        }

        private async Task UpdateSubscriptionsInStorage(System.Collections.Generic.IEnumerable<GetSubscriptionsResponse.SubscriptionDto> items)
        {
            // Items are converted to storage units and replace everything in the table in a single
            // ReplaceAll call.
            var subscriptionsUnits = items?.Select(x => x.ToUnit());
            await _databaseService.HunterSubscriptions.ReplaceAll(subscriptionsUnits);
        }

        private async Task ClearStorage()
        {
            await _databaseService.HunterSubscriptions.DeleteAll();
        }

        /// <summary>
        /// Starts a cloud read with default paging and hands the task to HandleException instead of
        /// awaiting it. Callers never wait for this read and never receive its failure.
        /// </summary>
        private void ReloadSubscriptions()
        {
            GetSubscriptions(DataReadMode.Cloud)
                .HandleException();
        }

        private async Task UpdateSubscriptionsCounter()
        {
            // The counter holds the stored row count only for a logged-in user with a hunter role.
            // In every other case it is set to 0, and the database count is then not queried.
            _settingsService.SubscriptionsCount = _authenticationService.IsLoggedIn &&
                _accountService.CurrentUserRoles.ContainsHunterRole() ?
                await _databaseService.HunterSubscriptions.Count() : default;
        }

        private void RiseSubscriptionsDataUpdated()
        {
            _messenger.Publish(new SubscriptionsDataUpdatedEvent(this));
        }

        private void OnUserLoggedIn(LoggedInEvent e)
        {
            // A login without a hunter role triggers no reload.
            if (e.Roles.ContainsHunterRole())
                ReloadSubscriptions();
        }

        /// <summary>
        /// The clear and the recount are both started without awaiting, and neither waits for the
        /// other. The event is therefore published right away, possibly before the storage is
        /// emptied or the counter changes.
        /// </summary>
        private void OnUserLoggedOut(LoggedOutEvent e)
        {
            ClearStorage().HandleException();
            UpdateSubscriptionsCounter().HandleException();
            RiseSubscriptionsDataUpdated();
        }
    }
}

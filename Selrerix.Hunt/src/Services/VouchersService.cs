/*
 * Loads the hunter's vouchers from the web API, caches them in the local database and keeps a
 * voucher count in settings. GetHunterVouchers picks by read mode whether to fetch and overwrite
 * the cache or just read it back; each fetch replaces the stored set, recounts and publishes a
 * data-updated event. Messenger subscriptions handled on the main thread drive the lifecycle:
 * login with a hunter role reloads, logout empties the cache and recomputes the count, and a hunt
 * booking by a logged-in hunter refreshes.
 */
using Selrerix.Hunt.Commands.GiftCards.Hunter;
using Selrerix.Hunt.Commands.Vouchers.Hunter;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Dto.Bookings;
using Selrerix.Hunt.Infrastructure;
using Selrerix.Hunt.Infrastructure.DataUnits;
using Selrerix.Mobile.Extensions;
using Selrerix.Mobile.Services;
using Microsoft.Extensions.Logging;
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.Services
{
    public class VouchersService : IVouchersService
    {
        /// <summary>
        /// True only while ReloadVouchers runs; set before its start event and cleared in finally
        /// whatever the outcome.
        /// </summary>
        public bool HunterVouchersReloading { get; private set; }

        private readonly IAuthenticationService _authenticationService;
        private readonly IAccountService _accountService;
        private readonly IWebApiService _webApiService;
        private readonly IDatabaseService _databaseService;
        private readonly ISettingsService _settingsService;
        private readonly IMvxMessenger _messenger;
        private readonly ILogger _logger;

        /// <summary>
        /// Tokens are kept in fields because MvvmCross messenger subscriptions are weak by default
        /// and would end once a token is collected.
        /// </summary>
        private readonly MvxSubscriptionToken _loggedInEventToken;
        private readonly MvxSubscriptionToken _loggedOutEventToken;
        private readonly MvxSubscriptionToken _huntBookingEvent;


        public VouchersService(
            IAuthenticationService authenticationService,
            IAccountService accountService,
            IWebApiService webApiService,
            IDatabaseService databaseService,
            ISettingsService settingsService,
            IMvxMessenger messenger,
            ILogger<VouchersService> logger)
        {
            _authenticationService = authenticationService;
            _accountService = accountService;
            _webApiService = webApiService;
            _databaseService = databaseService;
            _settingsService = settingsService;
            _messenger = messenger;
            _logger = logger;

            _loggedInEventToken = _messenger.SubscribeOnMainThread<LoggedInEvent>(OnUserLoggedIn);
            _loggedOutEventToken = _messenger.SubscribeOnMainThread<LoggedOutEvent>(OnUserLoggedOut);
            _huntBookingEvent = _messenger.SubscribeOnMainThread<HuntBookingEvent>(OnHuntBooking);
        }

        /// <summary>
        /// Actual and Refresh both fetch; any other mode returns the cached vouchers. On fetch the
        /// order matters: storage is replaced before the counter is recomputed, since the count is
        /// read back from the database, and only then is the update event published. A failing
        /// fetch throws before the cache is touched.
        /// </summary>
        public async Task<GetVouchersResponse> GetHunterVouchers(DataReadMode readMode)
        {
            if (ShouldReloadData(readMode))
            {
                var request = new GetVouchersRequest();
                var vouchers = await _webApiService.GetHunterVouchers(request);
                await UpdateVouchersInStorage(vouchers.Items);
                await UpdateVouchersCounter();

                _messenger.Publish(new VouchersDataUpdatedEvent(this));

                return vouchers;
            }
            else
            {
                var cachedVouchers = await GetVouchersFromStorage();
                // The cached response fills only Items, which stays null if storage returns null.
                return
                    new GetVouchersResponse
                    {
                        Items = cachedVouchers?.ToList()
                    };
            }
        }

        public Task<GetApplicableCouponsResponse> GetApplicableCoupons(NewBookingParametersDto bookingParameters)
        {
            var request = new GetApplicableCouponsRequest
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
                VoucherCode = bookingParameters.VoucherCode
            };

            return _webApiService.GetApplicableCoupons(request);
        }

        public async Task CombineGiftCards()
        {
            var request = new CombineGiftCardsRequest();
            await _webApiService.CombineGiftCards(request);
            // Re-fetches with Actual so the cache and counter reflect the combined cards.
            await GetHunterVouchers(DataReadMode.Actual);
        }

        /// <summary>
        /// Errors are logged and passed along in the finishing reload event rather than thrown, so
        /// listeners learn the outcome either way.
        /// </summary>
        private async Task ReloadVouchers()
        {
            HunterVouchersReloading = true;
            _messenger.Publish(new VouchersReloadEvent(this, reloading: true));

            try
            {
                await GetHunterVouchers(DataReadMode.Actual);
                _messenger.Publish(new VouchersReloadEvent(this, reloading: false));
            }
            catch (Exception e)
            {
                _logger.LogWarning(e, "Hunter vouchers reload error");
                _messenger.Publish(new VouchersReloadEvent(this, reloading: false, e));
            }
            finally
            {
                HunterVouchersReloading = false;
            }
        }

        private async Task UpdateVouchersCounter()
        {
            // When not logged in the count is 0 without reading the database.
            _settingsService.VouchersCount = _authenticationService.IsLoggedIn
                ? await _databaseService.HunterVouchers.Count()
                : 0;
        }

        private bool ShouldReloadData(DataReadMode readMode)
        {
            return readMode == DataReadMode.Actual || readMode == DataReadMode.Refresh;
        }

        private async Task<IEnumerable<GetVouchersResponse.VoucherItemDto>> GetVouchersFromStorage()
        {
            var voucherUnits = await _databaseService.HunterVouchers.All();
            return voucherUnits?.Select(x => x.ToModel());
        }

        private async Task UpdateVouchersInStorage(IEnumerable<GetVouchersResponse.VoucherItemDto> items)
        {
            var voucherUnits = items?.Select(x => x.ToUnit());
            await _databaseService.HunterVouchers.ReplaceAll(voucherUnits);
        }

        private async Task ClearStorage()
        {
            await _databaseService.HunterVouchers.DeleteAll();
        }

        private void OnUserLoggedIn(LoggedInEvent e)
        {
            if (e.Roles.ContainsHunterRole())
                ReloadVouchers().HandleException();
        }

        private void OnUserLoggedOut(LoggedOutEvent e)
        {
            // Deleting the cache and recomputing the counter start without waiting for each other,
            // so the counter comes out 0 only when the user already counts as logged out.
            // ContinueWith publishes the update event even if the counter update fails.
            ClearStorage().HandleException();

            UpdateVouchersCounter()
                .ContinueWith(t => _messenger.Publish(new VouchersDataUpdatedEvent(this)));
        }

        private void OnHuntBooking(HuntBookingEvent e)
        {
            // Refreshes only for a logged-in user whose current roles include the hunter role;
            // other bookings are ignored.
            if (_authenticationService.IsLoggedIn && _accountService.CurrentUserRoles.ContainsHunterRole())
                GetHunterVouchers(DataReadMode.Actual).HandleException();
        }
    }
}

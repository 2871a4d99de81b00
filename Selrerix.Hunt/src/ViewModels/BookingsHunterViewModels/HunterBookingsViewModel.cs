/*
 * Drives the hunter's bookings list page. A paged collection loads bookings 20 at a time from the
 * web service, and the first page is post-processed to flag the nearest upcoming hunt and pin it
 * at the top. Loading happens only for a logged-in user with the hunter role, and is triggered on
 * initialization, on reappearing, on app activation, and by login and booking-update messages.
 * Logout clears the list and switches the collection's state to its login prompt, and messenger
 * subscriptions are held by tokens until the view is finally destroyed.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Infrastructure;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.LoginViewModels;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Mobile.Services;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.ViewModels.BookingsHunterViewModels
{
    public class HunterBookingsViewModel : PageViewModel
    {
        public HunterBookingsViewModel(IBookingsService bookingsService, IMvxMessenger messenger)
        {
            _bookingsService = bookingsService;
            _messenger = messenger;

            // GetBookingsPage fetches a page and UpdateBookingsPage merges it into Items; the last
            // argument is the page size.
            Bookings = new PagedCollectionViewModel<HunterBookingItemViewModel>(this, GetBookingsPage,
                UpdateBookingsPage, 20);

            LoginCommand = CreateAsyncCommand("LoginCommand", Login);
            SelectBookingCommand = CreateAsyncCommand<HunterBookingItemViewModel>(
                "SelectBookingCommand", SelectBooking);

            Bookings.State.EmptyMessage = "You have no bookings";
            // Retrying after an error reuses the full reload.
            Bookings.State.ErrorCommand = Bookings.ReloadItemsCommand;
            Bookings.State.LoginTitle = "Log in to view your bookings";
            Bookings.State.LoginDescription = "Manage all your bookings in one place.";
            Bookings.State.LoginCommand = LoginCommand;

            // Login and logout go through the base Messenger and booking updates through the
            // injected one, and all three handlers run on the main thread.
            _userLoginEventToken = Messenger.SubscribeOnMainThread<LoggedInEvent>(OnUserLoggedIn);
            _userLogoutEventToken = Messenger.SubscribeOnMainThread<LoggedOutEvent>(OnUserLoggedOut);
            _bookingsUpdatedEventToken = _messenger.SubscribeOnMainThread<BookingUpdatedEvent>(OnBookingUpdated);
        }

        #region Private fields

        private readonly IBookingsService _bookingsService;
        private readonly IMvxMessenger _messenger;

        /// <summary>
        /// The tokens are kept in fields because an MvvmCross messenger subscription stays alive
        /// only while its token is referenced.
        /// </summary>
        private readonly MvxSubscriptionToken _userLoginEventToken;
        private readonly MvxSubscriptionToken _userLogoutEventToken;

        private readonly MvxSubscriptionToken _bookingsUpdatedEventToken;

        #endregion

        #region Public API

        public PagedCollectionViewModel<HunterBookingItemViewModel> Bookings { get; }

        private bool _nextHuntExist;
        public bool NextHuntExist
        {
            get => _nextHuntExist;
            private set => SetProperty(ref _nextHuntExist, value);
        }

        private bool _singleHunt;
        public bool SingleHunt
        {
            get => _singleHunt;
            private set => SetProperty(ref _singleHunt, value);
        }

        #endregion

        #region ViewModel lifetime

        public override Task Initialize()
        {
            UpdateLoginState();
            if (AuthenticationService.IsLoggedIn && AccountService.CurrentUserRoles.ContainsHunterRole())
                Bookings.ReloadItemsCommand.Execute();
            return base.Initialize();
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            // Skips the refresh while a full reload is already running, such as the one Initialize
            // starts before the first appearance.
            if (AuthenticationService.IsLoggedIn && AccountService.CurrentUserRoles.ContainsHunterRole() &&
                !Bookings.State.Reloading)
                Bookings.RefreshItemsCommand.Execute(true);
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            // Subscriptions are kept when the view is torn down without finishing, so the handlers
            // keep firing while this view model lives on.
            if (!viewFinishing)
                return;
            _userLoginEventToken?.Dispose();
            _userLogoutEventToken?.Dispose();
            _bookingsUpdatedEventToken?.Dispose();

        }

        protected override void AppActivated()
        {
            base.AppActivated();
            // IsPresented limits app-activation refreshes to times when this page is presented.
            if (IsPresented && AuthenticationService.IsLoggedIn &&
                AccountService.CurrentUserRoles.ContainsHunterRole())
                Bookings.RefreshItemsCommand.Execute(true);
        }

        #endregion

        #region Login command

        public IMvxAsyncCommand LoginCommand { get; private set; }

        private async Task Login()
        {
            await NavigationService.Navigate<LoginViewModel>();
        }

        #endregion

        #region Select booking command

        public IMvxAsyncCommand<HunterBookingItemViewModel> SelectBookingCommand { get; private set; }

        private async Task SelectBooking(HunterBookingItemViewModel item)
        {
            // Navigation carries only the raw booking's PublicId.
            var request = new HunterBookingDetailsViewRequest() { BookingId = item.Booking.PublicId };
            await NavigationService.Navigate<HunterBookingDetailsViewModel, HunterBookingDetailsViewRequest>(request);
        }

        #endregion

        #region Page collection handlers

        private async Task<PageCollectionResponse<HunterBookingItemViewModel>> GetBookingsPage(int pageIndex,
            int pageSize)
        {
            // Every page is read from the web service, and every row is built with the next-hunt
            // flag off.
            var bookings =
                await _bookingsService.GetHunterBookings(DataReadMode.UpdateFromWebService, pageIndex, pageSize);

            return PageCollectionResponse<HunterBookingItemViewModel>.FromPagedResponse(bookings,
                booking => new HunterBookingItemViewModel(booking, false));
        }

        private void UpdateBookingsPage(PageCollectionResponse<HunterBookingItemViewModel> itemsPage)
        {
            // A copy is edited so the pinned row can be inserted or swapped in without touching
            // the page's own item list.
            var itemsCopy = itemsPage.Items.ToList();
            if (itemsPage.IsFirstPage)
            {
                if (itemsPage.TotalCount == 0)
                {
                    // An empty result resets SingleHunt and empties the list.
                    SingleHunt = false;
                    Bookings.Items.Clear();
                }
                else
                {
                    // The next hunt is the pending or confirmed booking with the earliest arrival
                    // that falls today or later. It is chosen only among this first page's items,
                    // and a null result means no booking qualifies.
                    var nextHunt = itemsPage.Items.Select(x => x.Booking).Where(
                            x => (x.BookingState == Domain.Booking.BookingState.Pending ||
                                  x.BookingState == Domain.Booking.BookingState.Confirmed) &&
                                 x.ArrivalDate.Date >= DateTime.Now.Date)
                        .MinBy(x => x.ArrivalDate);

                    NextHuntExist = nextHunt != null;
                    SingleHunt = itemsPage.TotalCount == 1;

                    if (nextHunt != null)
                    {
                        // With exactly one booking, the flagged copy replaces it so it is not
                        // listed twice. With more, the flagged copy is inserted at the top and the
                        // original stays in place, so a first page of 5 bookings shows 6 rows.
                        if (itemsPage.TotalCount == 1)
                            itemsCopy[0] = new HunterBookingItemViewModel(nextHunt, true);
                        else
                            itemsCopy.Insert(0, new HunterBookingItemViewModel(nextHunt, true));
                    }


                    Bookings.Items.ReplaceWith(itemsCopy);
                }
            }
            else
            {
                // Later pages are appended unchanged; the next-hunt search runs only on the first
                // page.
                Bookings.Items.AddRange(itemsCopy);
            }
        }

        #endregion

        #region Private helpers

        private void UpdateLoginState()
        {
            if (AuthenticationService.IsLoggedIn)
                Bookings.State.ClearLoginState();
            else
                Bookings.State.SetLoginState();
        }

        #endregion

        #region Domain events handlers

        /// <summary>
        /// After a login the list is reloaded from scratch, but only for hunter accounts.
        /// </summary>
        private void OnUserLoggedIn(LoggedInEvent e)
        {
            UpdateLoginState();
            if (AccountService.CurrentUserRoles.ContainsHunterRole())
                Bookings.ReloadItemsCommand.Execute();

        }

        private void OnUserLoggedOut(LoggedOutEvent e)
        {
            // Items are cleared before the login prompt is shown, so the previous user's bookings
            // do not stay visible.
            Bookings.Items.Clear();
            UpdateLoginState();
        }

        private void OnBookingUpdated(BookingUpdatedEvent e)
        {
            // For hunter accounts, a BookingUpdatedEvent triggers a refresh rather than a full
            // reload.
            if (AccountService.CurrentUserRoles.ContainsHunterRole())
                Bookings.RefreshItemsCommand.Execute(true);
        }

        #endregion
    }
}

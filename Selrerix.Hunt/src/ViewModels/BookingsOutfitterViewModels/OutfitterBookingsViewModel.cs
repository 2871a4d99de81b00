/*
 * Shows the outfitter's bookings as a paged list of 20 per page, filtered by booking state. The
 * paged collection calls GetBookingsPage, which sends whatever _filterStates holds, so the
 * FilterBy setter rebuilds that list before it triggers a reload. A full reload runs on Initialize
 * and on login when the user has the outfitter role. A refresh runs when the view appears, when
 * the app is activated while the page is shown, and when a booking-updated event arrives. The
 * chosen filter is saved to settings and read back on the next load, and the messenger
 * subscriptions live until the view finally closes.
 */
using Selrerix.EnumHelpers;
using Selrerix.Hunt.Commands.Bookings.Outfitter;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Infrastructure;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.LoginViewModels;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selrerix.Hunt.Domain.Booking;

namespace Selrerix.Hunt.ViewModels.BookingsOutfitterViewModels
{
    public class OutfitterBookingsViewModel : PageViewModel
    {
        /// <summary>
        /// Booking states sent with every page request; only UpdateFilterBookingStates assigns it.
        /// </summary>
        private IList<BookingState> _filterStates;

        private readonly IBookingsService _bookingsService;
        private readonly ISettingsService _settingsService;
        private readonly IMvxMessenger _messenger;
        /// <summary>
        /// MvvmCross messenger subscriptions are weak by default, so these tokens must stay
        /// referenced for the handlers to keep firing.
        /// </summary>
        private readonly MvxSubscriptionToken _userLoginEventToken;
        private readonly MvxSubscriptionToken _userLogoutEventToken;
        private readonly MvxSubscriptionToken _bookingsUpdatedEventToken;
        private BookingsFilter _filterBy;

        public OutfitterBookingsViewModel(IBookingsService bookingsService, ISettingsService settingsService, IMvxMessenger messenger)
        {
            _bookingsService = bookingsService;
            _settingsService = settingsService;
            _messenger = messenger;
            
            // The collection owns paging and calls GetBookingsPage with a page index and a size of
            // 20.
            Bookings = new PagedCollectionViewModel<OutfitterBookingItemViewModel>(this, GetBookingsPage, pageSize: 20);

            LoginCommand = CreateAsyncCommand(nameof(LoginCommand), Login);
            ChangeFilterCommand = CreateAsyncCommand(nameof(ChangeFilterCommand), ChangeFilter);
            SelectBookingCommand = CreateAsyncCommand<OutfitterBookingItemViewModel>(nameof(SelectBookingCommand), SelectBooking);

            Bookings.State.EmptyMessage = "You have no bookings";
            Bookings.State.ErrorCommand = Bookings.ReloadItemsCommand;
            Bookings.State.LoginTitle = "Log in to view your bookings";
            Bookings.State.LoginDescription = "Manage all your bookings in one place.";
            Bookings.State.LoginCommand = LoginCommand;

            _userLoginEventToken = Messenger.SubscribeOnMainThread<LoggedInEvent>(OnUserLoggedIn);
            _userLogoutEventToken = Messenger.SubscribeOnMainThread<LoggedOutEvent>(OnUserLoggedOut);
            _bookingsUpdatedEventToken = _messenger.SubscribeOnMainThread<BookingUpdatedEvent>(OnBookingUpdated);
        }

        public BookingsFilter FilterBy
        {
            get => _filterBy;
            set
            {
                // The states are rebuilt even when the value is unchanged, and before SetProperty,
                // so the reload below already requests the new states. A reload runs only when the
                // value actually changes.
                UpdateFilterBookingStates(value);
                if (SetProperty(ref _filterBy, value))
                    Bookings.ReloadItemsCommand.Execute();
            }
        }

        public PagedCollectionViewModel<OutfitterBookingItemViewModel> Bookings { get; }

        public override Task Initialize()
        {
            // Logged-out users and users without the outfitter role get no load here, so the list
            // stays empty.
            if (AuthenticationService.IsLoggedIn && AccountService.CurrentUserRoles.ContainsOutfitterRole())
            {
                UpdateLoginState();
                UpdateFilter();
                Bookings.ReloadItemsCommand.Execute();
            }

            return base.Initialize();
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();

            // No refresh is started while a full reload is still running, so the two loads do not
            // overlap.
            if (AuthenticationService.IsLoggedIn &&
                AccountService.CurrentUserRoles.ContainsOutfitterRole() &&
                !Bookings.State.Reloading)
            {
                Bookings.RefreshItemsCommand.Execute(true);
            }
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            // When the view is destroyed but not finishing, the view model may live on, so the
            // subscriptions are kept.
            if (!viewFinishing)
                return;

            _userLoginEventToken?.Dispose();
            _userLogoutEventToken?.Dispose();
            _bookingsUpdatedEventToken?.Dispose();
        }

        protected override void AppActivated()
        {
            base.AppActivated();

            if (IsPresented)
                Bookings.RefreshItemsCommand.Execute(true);
        }

        public IMvxAsyncCommand LoginCommand { get; private set; }

        private async Task Login()
        {
            await NavigationService.Navigate<LoginViewModel>();
        }

        public IMvxAsyncCommand ChangeFilterCommand { get; private set; }

        private async Task ChangeFilter()
        {
            var items = Enum.GetValues(typeof(BookingsFilter))
                .Cast<BookingsFilter>()
                .Select(x => x.DisplayName())
                .ToList();

            var preselectedItem = _filterBy.DisplayName();
            var newFilterName = await UserInteraction.SelectItemFromSmallList(items, preselectedItem, "Filter by");

            // Null means the picker was dismissed, and the filter stays as it was.
            if (newFilterName != null)
            {
                FilterBy = (BookingsFilter) items.IndexOf(newFilterName);
                // The setting is written after the setter has reloaded, and UpdateFilter reads it
                // back on the next login or initialization.
                _settingsService.OutfitterBookingsFilter = FilterBy;
            }
        }
        
        public IMvxAsyncCommand<OutfitterBookingItemViewModel> SelectBookingCommand { get; private set; }

        private async Task SelectBooking(OutfitterBookingItemViewModel item)
        {
            var request = new OutfitterBookingDetailsViewRequest { BookingId = item.Booking.PublicId };
            await NavigationService.Navigate<OutfitterBookingDetailsViewModel, OutfitterBookingDetailsViewRequest>(request);
        }

        private async Task<PageCollectionResponse<OutfitterBookingItemViewModel>> GetBookingsPage(int pageIndex, int pageSize)
        {
            var bookings = await _bookingsService.GetOutfitterBookings(Mobile.Services.DataReadMode.Default, pageIndex, pageSize, _filterStates);
            // Each returned booking record becomes one row view model.
            return PageCollectionResponse<OutfitterBookingItemViewModel>.FromPagedResponse(bookings,
                booking => new OutfitterBookingItemViewModel(booking));
        }

        private void UpdateFilter()
        {
            // With no saved filter, default(BookingsFilter) is used, which is the member whose
            // value is 0.
            FilterBy = _settingsService.OutfitterBookingsFilter ?? default;
        }

        private void UpdateLoginState()
        {
            if (AuthenticationService.IsLoggedIn)
                Bookings.State.ClearLoginState();
            else
                Bookings.State.SetLoginState();
        }

        private void UpdateFilterBookingStates(BookingsFilter filter)
        {
            // All sends every BookingState value, with Distinct dropping repeats when two members
            // share a value. Any other filter is converted by its name, so each such filter name
            // must match a BookingState member name.
            if (filter == BookingsFilter.All)
                _filterStates = Enum<BookingState>.GetValues().Distinct().ToList();
            else
                _filterStates = new List<BookingState> { EnumExtensions.ToEnum<BookingState>(filter.ToString()) };
        }

        private void OnUserLoggedIn(LoggedInEvent e)
        {
            UpdateLoginState();
            // Login prompt state is updated for every user, but the bookings load only for
            // outfitters.
            if (AccountService.CurrentUserRoles.ContainsOutfitterRole())
            {
                UpdateFilter();
                Bookings.ReloadItemsCommand.Execute();
            }
        }

        private void OnUserLoggedOut(LoggedOutEvent e)
        {
            // The rows are cleared first so the previous user's bookings do not stay visible
            // behind the login prompt.
            Bookings.Items.Clear();
            UpdateLoginState();
        }

        private void OnBookingUpdated(BookingUpdatedEvent e)
        {
            // Only outfitters refresh the list in place; for other users the event is ignored.
            if (AccountService.CurrentUserRoles.ContainsOutfitterRole())
                Bookings.RefreshItemsCommand.Execute(true);
        }
    }
}

/*
 * Shows one booking to the outfitter and sends the outfitter's answers to the server. Prepare
 * keeps only the booking id. Initialize fills the page from the cache, and ViewAppearing and
 * AppActivated refresh it from the server. Every response, whether fetched, returned by an action
 * or carried by a BookingUpdatedEvent, goes through UpdateBooking(response). That method stores it
 * in _booking and rebuilds every bound field from it. Accept and Decline then read _booking to
 * choose between the hunter's pending date change and a new booking request. Decline, cancel and
 * move only open other screens; their results come back as messenger events, which show a notice
 * and ask the view to scroll up.
 */
using System;
using System.Threading.Tasks;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Commands.Bookings.Outfitter;
using Selrerix.Hunt.Domain.Booking;
using Selrerix.Hunt.Domain.Calendar;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Dto.Bookings;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.ChatViewModels;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Mobile.Services;
using Humanizer;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using Timer = Selrerix.Mobile.Infrastructure.Timer;

namespace Selrerix.Hunt.ViewModels.BookingsOutfitterViewModels
{
    /// <summary>
    /// The outfitter's side of HunterBookingDetailsViewModel: one booking with its hunter, hunt and
    /// payments, and the outfitter's actions on it. The slide-up request panel answers what waits
    /// for the outfitter: a new booking request (confirm or decline) or the hunter's request for
    /// new dates (accept or decline). Cancel, move and the calendar blocking are also here.
    /// </summary>
    public class OutfitterBookingDetailsViewModel : PageViewModel<OutfitterBookingDetailsViewRequest>
    {
        /// <summary>
        /// Set once in Prepare. It is the key for every service call and navigation request, and it
        /// filters the messenger events down to this booking.
        /// </summary>
        private string _bookingId;
        /// <summary>
        /// The last response UpdateBooking accepted, and null until the first one. MoveRequest and
        /// IsNewRequest read it, so Accept and Decline act on the state the page currently shows.
        /// </summary>
        private GetBookingDetailsResponse _booking;

        private readonly IBookingsService _bookingsService;
        /// <summary>
        /// The three tokens are kept only so ViewDestroy can dispose them, which ends the messenger
        /// subscriptions.
        /// </summary>
        private readonly MvxSubscriptionToken _bookingUpdatedEventToken;
        private readonly MvxSubscriptionToken _bookingMovedEventToken;
        private readonly MvxSubscriptionToken _bookingCanceledEventToken;

        private string _title;
        private string _bookingNumber;
        private BookingState _bookingState;
        private string _stateDescription;
        private string _hunterName;
        private string _hunterEmail;
        private string _hunterPhone;
        private string _hunterAvatarUrl;
        private string _hunterRequest;
        private string _huntDescription;
        private PriceViewModel _totalAmount;
        private PriceViewModel _depositAmount;
        private bool _depositPaid;
        private PriceViewModel _finalAmount;
        private bool _finalPaid;
        private bool _calendarEventVisible;
        private bool _blockTerritory;
        private bool _cancelVisible;
        private bool _changeDatesVisible;
        private bool _outgoingRequestPanelVisible;
        private string _outgoingRequestTitle;
        private string _outgoingRequestDescription;
        private bool _bookingDetailsVisible;
        private string _requestTitle;
        private string _requestDescription;
        private bool _requestPanelVisible;

        public OutfitterBookingDetailsViewModel(IBookingsService bookingsService)
        {
            _bookingsService = bookingsService;

            // The handlers run on the main thread, so they can set bound properties and raise
            // BookingDetailsScrollRequested directly.
            _bookingUpdatedEventToken = Messenger.SubscribeOnMainThread<BookingUpdatedEvent>(OnBookingUpdated);
            _bookingMovedEventToken = Messenger.SubscribeOnMainThread<BookingMovedEvent>(OnBookingMoved);
            _bookingCanceledEventToken = Messenger.SubscribeOnMainThread<BookingCanceledEvent>(OnBookingCanceled);

            // Accept and the territory toggle await server calls and are created with a waiting
            // text. Decline, cancel and move only navigate, so they are plain async commands.
            AcceptCommand = CreateLongOperationCommand(nameof(AcceptCommand), Accept, "Please wait...");
            DeclineCommand = CreateAsyncCommand(nameof(DeclineCommand), Decline);
            CancelCommand = CreateAsyncCommand(nameof(CancelCommand), Cancel);
            MoveCommand = CreateAsyncCommand(nameof(MoveCommand), Move);
            ToggleBlockTerritoryCommand = CreateLongOperationCommand(nameof(ToggleBlockTerritoryCommand), ToggleBlockTerritory, "Please wait...");
            SendMessageCommand = CreateAsyncCommand(nameof(SendMessageCommand), SendMessage);
            // Dialing is synchronous, so this is the only non-async command.
            DialHunterCommand = CreateCommand(nameof(DialHunterCommand), DialHunter);
            CloseCommand = CreateAsyncCommand(nameof(CloseCommand), Close);
        }

        /// <summary>
        /// Raised after an action changed the booking, so the view scrolls back to its top.
        /// </summary>
        public event Action BookingDetailsScrollRequested;

        public string Title
        {
            get => _title;
            private set => SetProperty(ref _title, value);
        }

        public string BookingNumber
        {
            get => _bookingNumber;
            private set => SetProperty(ref _bookingNumber, value);
        }

        public BookingState BookingState
        {
            get => _bookingState;
            private set => SetProperty(ref _bookingState, value);
        }

        public string StateDescription
        {
            get => _stateDescription;
            private set => SetProperty(ref _stateDescription, value);
        }

        public string HunterName
        {
            get => _hunterName;
            private set => SetProperty(ref _hunterName, value);
        }

        public string HunterEmail
        {
            get => _hunterEmail;
            private set => SetProperty(ref _hunterEmail, value);
        }

        public string HunterPhone
        {
            get => _hunterPhone;
            private set => SetProperty(ref _hunterPhone, value);
        }

        public string HunterAvatarUrl
        {
            get => _hunterAvatarUrl;
            private set => SetProperty(ref _hunterAvatarUrl, value);
        }

        public string HunterRequest
        {
            get => _hunterRequest;
            private set => SetProperty(ref _hunterRequest, value);
        }

        public string HuntDescription
        {
            get => _huntDescription;
            private set => SetProperty(ref _huntDescription, value);
        }

        public PriceViewModel TotalAmount
        {
            get => _totalAmount;
            private set => SetProperty(ref _totalAmount, value);
        }

        public PriceViewModel DepositAmount
        {
            get => _depositAmount;
            private set => SetProperty(ref _depositAmount, value);
        }

        public bool DepositPaid
        {
            get => _depositPaid;
            private set => SetProperty(ref _depositPaid, value);
        }

        public PriceViewModel FinalAmount
        {
            get => _finalAmount;
            private set => SetProperty(ref _finalAmount, value);
        }

        public bool FinalPaid
        {
            get => _finalPaid;
            private set => SetProperty(ref _finalPaid, value);
        }

        /// <summary>
        /// True when the booking has a calendar event whose blocking can be switched.
        /// </summary>
        public bool CalendarEventVisible
        {
            get => _calendarEventVisible;
            private set => SetProperty(ref _calendarEventVisible, value);
        }

        /// <summary>
        /// Whether the booking's calendar event blocks the territory for other bookings.
        /// </summary>
        public bool BlockTerritory
        {
            get => _blockTerritory;
            private set => SetProperty(ref _blockTerritory, value);
        }

        public bool CancelVisible
        {
            get => _cancelVisible;
            private set => SetProperty(ref _cancelVisible, value);
        }

        public bool ChangeDatesVisible
        {
            get => _changeDatesVisible;
            private set => SetProperty(ref _changeDatesVisible, value);
        }

        public bool OutgoingRequestPanelVisible
        {
            get => _outgoingRequestPanelVisible;
            private set => SetProperty(ref _outgoingRequestPanelVisible, value);
        }

        public string OutgoingRequestTitle
        {
            get => _outgoingRequestTitle;
            private set => SetProperty(ref _outgoingRequestTitle, value);
        }

        public string OutgoingRequestDescription
        {
            get => _outgoingRequestDescription;
            private set => SetProperty(ref _outgoingRequestDescription, value);
        }

        public bool BookingDetailsVisible
        {
            get => _bookingDetailsVisible;
            private set => SetProperty(ref _bookingDetailsVisible, value);
        }

        public string RequestTitle
        {
            get => _requestTitle;
            private set => SetProperty(ref _requestTitle, value);
        }

        public string RequestDescription
        {
            get => _requestDescription;
            private set => SetProperty(ref _requestDescription, value);
        }

        public bool RequestPanelVisible
        {
            get => _requestPanelVisible;
            private set => SetProperty(ref _requestPanelVisible, value);
        }

        /// <summary>
        /// The last date change request; the obsolete LastVersion is the fallback.
        /// </summary>
        private BookingDatesMoveRequestDto MoveRequest => _booking?.LastMoveDatesRequest ?? _booking?.LastVersion;

        /// <summary>
        /// A pending date change asked by the hunter; it is answered before a new booking request.
        /// </summary>
        private bool HasIncomingMoveRequest =>
            MoveRequest != null &&
            MoveRequest.Author == BookingMoveDatesRequestAuthor.Hunter &&
            MoveRequest.VersionState == BookingMoveDatesRequestState.Pending;

        /// <summary>
        /// This is false until a booking is loaded: a null _booking gives a null state, which never
        /// equals New.
        /// </summary>
        private bool IsNewRequest => _booking?.BookingState == BookingState.New;

        public override void Prepare(OutfitterBookingDetailsViewRequest parameter)
        {
            base.Prepare(parameter);

            // Only the id is known here; the booking itself arrives in Initialize and
            // ViewAppearing.
            _bookingId = parameter.BookingId;
        }

        public override Task Initialize()
        {
            // As on the hunter's screen: the cache fills the page at once, ViewAppearing refreshes
            // it from the server.
            ExceptionGuardedCall(UpdateBookingFromCache);

            return base.Initialize();
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();

            // The service is told which booking is on screen while the view is visible, and
            // ViewDisappearing clears it again.
            _bookingsService.CurrentBookingId = _bookingId;

            // The booking is fetched from the server on every appearance, so returning from the
            // cancel or move screen shows the server's current state.
            ExceptionGuardedCall(UpdateBooking);
        }

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();

            _bookingsService.CurrentBookingId = null;
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            // When the view is destroyed but not finishing, the subscriptions are kept and events
            // for this booking still update the view model.
            if (!viewFinishing)
                return;

            _bookingUpdatedEventToken?.Dispose();
            _bookingMovedEventToken?.Dispose();
            _bookingCanceledEventToken?.Dispose();
        }

        protected override void AppActivated()
        {
            base.AppActivated();

            // The refresh runs only while the page is presented, so a page that is not shown makes
            // no server call.
            if (IsPresented)
            {
                ExceptionGuardedCall(UpdateBooking);
            }
        }


        public IMvxAsyncCommand AcceptCommand { get; private set; }

        private async Task Accept()
        {
            // A pending date change asked by the hunter wins over a new request. For example, a
            // New booking whose hunter also asked for new dates gets its dates confirmed, not the
            // booking. When neither case holds, nothing is sent.
            if (HasIncomingMoveRequest)
            {
                // The response to the action feeds UpdateBooking at once, so no second fetch is
                // needed. A null result leaves the fields unchanged, and the notice is still
                // shown.
                UpdateBooking(await _bookingsService.ConfirmMoveOutfitterBooking(_bookingId));
                NotifyBookingUpdate("New booking dates has been accepted.");
            }
            else if (IsNewRequest)
            {
                UpdateBooking(await _bookingsService.AcceptOutfitterBooking(_bookingId));
                NotifyBookingUpdate("Booking has been confirmed.");
            }

            // This is raised even when neither branch ran.
            BookingDetailsScrollRequested?.Invoke();
        }


        public IMvxAsyncCommand DeclineCommand { get; private set; }

        private async Task Decline()
        {
            // Declining needs a reason, so it goes through the cancel screen; its
            // BookingCanceledEvent brings the notice.
            if (HasIncomingMoveRequest)
            {
                // The branch order matches Accept. When neither case holds, no screen opens.
                await ShowCancel(CancelBookingType.OutfitterDeclineMove);
            }
            else if (IsNewRequest)
            {
                await ShowCancel(CancelBookingType.OutfitterDecline);
            }
        }


        public IMvxAsyncCommand CancelCommand { get; private set; }

        private async Task Cancel()
        {
            await ShowCancel(CancelBookingType.OutfitterCancel);
        }


        public IMvxAsyncCommand MoveCommand { get; private set; }

        private async Task Move()
        {
            // The move screen starts from the current arrival date. It falls back to today when no
            // booking or accommodation order is loaded.
            var request = new BookingMoveViewRequest
            {
                BookingId = _bookingId,
                UserRole = "Outfitter",
                ArrivalDate = _booking?.AccommodationOrder?.ArrivalDate ?? DateTime.Today
            };

            await NavigationService.Navigate<BookingMoveViewModel, BookingMoveViewRequest>(request);
        }


        public IMvxAsyncCommand ToggleBlockTerritoryCommand { get; private set; }

        private async Task ToggleBlockTerritory()
        {
            // The opposite of the shown flag is sent. The response then rebuilds BlockTerritory,
            // so the switch shows the server's value and not the requested one.
            UpdateBooking(await _bookingsService.ChangeBlockTerritoryOutfitterBooking(_bookingId, !BlockTerritory));
        }


        public IMvxAsyncCommand SendMessageCommand { get; private set; }

        private async Task SendMessage()
        {
            // Chat needs a logged-in user. When EnsureUserAuthenticated gives false, the method
            // stops without navigating.
            var loggedIn = await EnsureUserAuthenticated();

            if (!loggedIn)
            {
                return;
            }

            // HunterName is the trimmed name built in UpdateBooking. It is empty before any
            // booking is loaded.
            var request = new ChatDetailsViewRequest(Models.Chat.ChatWithHunterForBooking(_bookingId, HunterName), false);
            await NavigationService.Navigate<ChatDetailsViewModel, ChatDetailsViewRequest>(request);
        }


        public IMvxCommand DialHunterCommand { get; private set; }

        private void DialHunter()
        {
            // The number is the hunter phone from the last update. Nothing is dialed when that is
            // empty.
            if (!_hunterPhone.IsEmpty())
            {
                Microsoft.Maui.ApplicationModel.Communication.PhoneDialer.Open(_hunterPhone);
            }
        }


        public IMvxAsyncCommand CloseCommand { get; private set; }

        private async Task Close()
        {
            await NavigationService.Close(this);
        }


        /// <summary>
        /// The navigation is awaited, but its result is not read. The outcome arrives later as a
        /// BookingCanceledEvent, which is handled in OnBookingCanceled.
        /// </summary>
        private async Task ShowCancel(CancelBookingType cancelBookingType)
        {
            var request = new BookingCancelViewRequest
            {
                BookingId = _bookingId,
                CancelBookingType = cancelBookingType
            };

            await NavigationService.Navigate<BookingCancelViewModel, BookingCancelViewRequest>(request);
        }

        private async Task UpdateBookingFromCache()
        {
            // A null cache read leaves the page blank until the remote read in ViewAppearing fills
            // it.
            var booking = await _bookingsService.GetOutfitterBookingDetails(DataReadMode.Cache, _bookingId);

            if (booking != null)
            {
                UpdateBooking(booking);
            }
        }

        private async Task UpdateBooking()
        {
            // The remote result goes through the same builder as the cache read and the action
            // responses.
            UpdateBooking(await _bookingsService.GetOutfitterBookingDetails(DataReadMode.Remote, _bookingId));
        }

        /// <summary>
        /// Builds every bound field from one response. The newer fields (Hunter, Hunt,
        /// LastMoveDatesRequest, HunterRemarks) are read first, the obsolete ones are the fallback.
        /// </summary>
        private void UpdateBooking(GetBookingDetailsResponse booking)
        {
            // A null response keeps every field from the previous update.
            if (booking == null)
            {
                return;
            }

            // The response is stored before any field is built, because MoveRequest,
            // HasIncomingMoveRequest and IsNewRequest below read _booking.
            _booking = booking;

            // The newer Hunter field is read first, with Customer as the fallback. Trim drops the
            // space left by a missing part: only a first name "Ann" gives "Ann", and no names at
            // all give an empty string.
            var hunter = booking.Hunter ?? booking.Customer;
            var hunterName = $"{hunter?.FirstName} {hunter?.LastName}".Trim();

            // A state outside these five keeps the previous Title.
            Title = booking.BookingState switch
            {
                BookingState.New => $"New booking request from {hunterName}",
                BookingState.InProgress => "Booking is confirmed",
                BookingState.Completed => "Booking is completed",
                BookingState.Cancelled => "Booking is cancelled",
                BookingState.Declined => "Booking is declined",
                _ => Title
            };

            BookingNumber = booking.PublicId;
            BookingState = booking.BookingState;
            // Only New, Cancelled and Declined get a description; InProgress, Completed and any
            // other state clear it.
            StateDescription = booking.BookingState switch
            {
                BookingState.New => "Please confirm or decline this booking request.",
                BookingState.Cancelled => $"The booking was cancelled with the following reason: {booking.BookingStateChangeReason}",
                BookingState.Declined => $"The booking was declined with the following reason: {booking.BookingStateChangeReason}",
                _ => null
            };

            // Hunter

            HunterName = hunterName;
            HunterEmail = hunter?.Email;
            HunterPhone = hunter?.Phone;
            // The photo's thumbnail is preferred; PhotoImageUri is the fallback.
            HunterAvatarUrl = hunter?.Photo?.ThumbnailUrl ?? hunter?.PhotoImageUri;
            HunterRequest = booking.HunterRemarks ?? booking.CustomerRemarks;

            // Hunt

            var huntName = booking.Hunt?.Name ?? booking.HuntDescription?.HuntName;
            var country = booking.Hunt?.TerritoryCountryName ?? booking.HuntDescription?.TerritoryCountryName;
            var region = booking.Hunt?.TerritoryCountryRegionName ?? booking.HuntDescription?.TerritoryCountryRegionName;
            // This builds the place text. For example, region "North" and country "Land" give
            // "North, Land", and an empty region gives "Land" alone.
            var territory = region.IsEmpty() ? country : region + ", " + country;
            var order = booking.AccommodationOrder;
            // With a territory the text reads "Name located in North, Land."; without one it reads
            // "Name.".
            var description = territory.IsEmpty() ? $"{huntName}." : $"{huntName} located in {territory}.";

            if (order != null)
            {
                // Humanizer puts the word in the matching number. For example, 2 hunters and 1
                // guest give "For 2 hunters and 1 guest.", and 0 guests add nothing.
                var huntersCountString = "hunter".ToQuantity(order.HuntersCount);

                if (order.GuestsCount > 0)
                {
                    huntersCountString += " and " + "guest".ToQuantity(order.GuestsCount);
                }

                // The party size and the stay dates are added only when the booking has an
                // accommodation order.
                description += $"\nFor {huntersCountString}." +
                               $"\nDates of visit from {order.ArrivalDate:d MMM yyyy} to {order.DepartureDate:d MMM yyyy}.";
            }

            HuntDescription = description;

            // Payments

            var price = booking.Price;

            // Without a price, the three amounts keep their previous values.
            if (price != null)
            {
                TotalAmount = new PriceViewModel(price.Currency, price.TotalPriceWithDiscount, false);
                DepositAmount = new PriceViewModel(price.Currency, price.Deposit, false);
                FinalAmount = new PriceViewModel(price.Currency, price.FinalPayment, false);
            }

            // Missing payment data counts as unpaid.
            DepositPaid = booking.Deposit?.IsPaid ?? false;
            FinalPaid = booking.FinalPayment?.IsPaid ?? false;

            // Calendar

            CalendarEventVisible = booking.CalendarEventId.HasValue;
            // Any blocking type other than None counts as blocked. A missing type counts as not
            // blocked.
            BlockTerritory = booking.CalendarEventBlockingType.HasValue && booking.CalendarEventBlockingType.Value != CalendarLockType.None;

            // Buttons

            CancelVisible = booking.BookingState == BookingState.InProgress;
            // Cancel and change dates are offered only for confirmed (InProgress) bookings.
            ChangeDatesVisible = booking.BookingState == BookingState.InProgress;

            BookingDetailsVisible = true;
            // SetProperty does not notify when the value is already true, so this explicit raise
            // notifies on every update.
            RaisePropertyChanged(nameof(BookingDetailsVisible));

            // Own pending date change

            var moveRequest = MoveRequest;
            // This panel is for the outfitter's own pending date change; the hunter's pending
            // change goes to the request panel below.
            var hasOutgoingRequest = moveRequest != null &&
                                     moveRequest.Author == BookingMoveDatesRequestAuthor.Outfitter &&
                                     moveRequest.VersionState == BookingMoveDatesRequestState.Pending;

            // Without an outgoing request, the old texts stay but the panel is hidden.
            if (hasOutgoingRequest)
            {
                OutgoingRequestTitle = "You requested new dates.";
                OutgoingRequestDescription = $"Requested dates: {moveRequest.ArrivalDate:d MMM yyyy} - {moveRequest.DepartureDate:d MMM yyyy}.\n" +
                                             "Once the hunter confirms or declines the proposed date, you will receive a notification.";
            }

            OutgoingRequestPanelVisible = hasOutgoingRequest;

            // Request panel: the hunter's date change first, else a new booking request

            if (HasIncomingMoveRequest)
            {
                // moveRequest and HasIncomingMoveRequest both read the _booking stored above, so
                // they describe the same request. The hunter's remarks are added on a new line
                // only when they are not empty.
                RequestTitle = "Please confirm new trip date";
                RequestDescription = $"Hunter requested a change of the trip date to {moveRequest.ArrivalDate:MMMM d, yyyy}." +
                                     (moveRequest.HunterRemarks.IsEmpty() ? string.Empty : $"\n{moveRequest.HunterRemarks}");
            }
            else if (IsNewRequest)
            {
                // This branch runs only when there is no incoming date change, matching the order
                // in Accept and Decline.
                RequestTitle = "New booking request";
                RequestDescription = $"{hunterName} would like to book this hunt. Please confirm or decline the request.";
            }

            // The panel is hidden when neither case holds; any earlier texts are left in place but
            // not shown.
            RequestPanelVisible = HasIncomingMoveRequest || IsNewRequest;
        }

        private void NotifyBookingUpdate(string message)
        {
            // The notice is scheduled on Timer with a delay of 100 rather than shown at once.
            Timer.SheduleAction(() => UserInteraction.ShowInfo(message), 100);
        }

        private void OnBookingUpdated(BookingUpdatedEvent e)
        {
            // Events for other bookings are ignored. An event without OutfitterBooking gives a
            // null PublicId, which does not match the id set in Prepare.
            if (_bookingId == e.OutfitterBooking?.PublicId)
            {
                UpdateBooking(e.OutfitterBooking);
            }
        }

        private void OnBookingMoved(BookingMovedEvent e)
        {
            // This shows only the notice and the scroll request. The booking fields change when a
            // BookingUpdatedEvent or a refresh brings new data.
            if (_bookingId == e.BookingId)
            {
                NotifyBookingUpdate("Request to change dates has been sent to the hunter. You will receive notification once the hunter approves or declines this request.");
                BookingDetailsScrollRequested?.Invoke();
            }
        }

        private void OnBookingCanceled(BookingCanceledEvent e)
        {
            if (_bookingId != e.BookingId)
            {
                return;
            }

            // Each outfitter cancel type gets its own notice. Other cancel types get no notice but
            // still raise the scroll request below.
            if (e.CancelType == CancelBookingType.OutfitterCancel)
            {
                NotifyBookingUpdate("Booking has been successfully cancelled.");
            }
            else if (e.CancelType == CancelBookingType.OutfitterDecline)
            {
                NotifyBookingUpdate("Booking has been declined.");
            }
            else if (e.CancelType == CancelBookingType.OutfitterDeclineMove)
            {
                NotifyBookingUpdate("New booking dates request has been declined.");
            }

            BookingDetailsScrollRequested?.Invoke();
        }
    }
}

/*
 * Shows one hunter's booking and lets the hunter act on it. It loads the booking through the
 * bookings service and copies the response into bindable properties. It also opens other screens
 * for the receipt, terms, payment, chat, date changes and cancellation. Prepare must run first,
 * because every load and request uses the id and key it stores. Initialize shows cached data, each
 * appearance refreshes it, and messenger events either replace the booking or trigger a refresh.
 * The last response is kept in one field that the commands read, so they assume a booking has
 * already been loaded.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Selrerix.EnumHelpers;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Finance;
using Selrerix.Hunt.Commands.Bookings.Hunter;
using Selrerix.Hunt.Domain.Booking;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Bookings;
using Selrerix.Hunt.Models;

using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.ChatViewModels;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Mobile.Infrastructure;
using Timer = Selrerix.Mobile.Infrastructure.Timer;
using Selrerix.Mobile.Services;
using Humanizer;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.ViewModels.BookingsHunterViewModels
{
    public class HunterBookingDetailsViewModel : PageViewModel<HunterBookingDetailsViewRequest>
    {
        /// <summary>
        /// Id of the booking shown; it is compared with incoming events to ignore updates about
        /// other bookings.
        /// </summary>
        private string _bookingId;
        /// <summary>
        /// Passed together with the booking id to every service call and every navigation request
        /// that targets this booking.
        /// </summary>
        private string _key;
        private bool _fromBooking;
        /// <summary>
        /// Last booking response loaded, set by the cached load, a refresh or a booking-updated
        /// event. The commands read hunt, payment and outfitter data from it, so they expect it to
        /// be non-null.
        /// </summary>
        private GetBookingDetailsResponse _booking;

        private readonly IBookingsService _bookingsService;
        private readonly ICurrencyService _currencyService;
        /// <summary>
        /// The four tokens are kept for the page's lifetime so that ViewDestroy can dispose them
        /// and end the subscriptions.
        /// </summary>
        private readonly MvxSubscriptionToken _bookingUpdatedEventToken;
        private readonly MvxSubscriptionToken _bookingMovedEventToken;
        private readonly MvxSubscriptionToken _bookingCanceledEventToken;
        private readonly MvxSubscriptionToken _paymentTransactionProcessedEventToken;

        private string _title;
        private bool _outgoingRequestPanelVisible;
        private string _outgoingRequestTitle;
        private string _outgoingRequestDescription;
        private string _bookingNumber;
        private BookingState _bookingState;
        private string _stateDescription;
        private bool _managePaymentsVisible;
        private PriceViewModel _depositAmount;
        private bool _depositPaid;
        private bool _depositPending;
        private bool _depositOnlinePaymentAvailable;
        private decimal _depositCardPaymentFee;
        private string _depositAmountDescription;
        private string _depositDescription;
        private PriceViewModel _finalAmount;
        private bool _finalPaid;
        private string _finalAmountDescription;
        private string _finalDescription;
        private bool _finalDisabled;
        private bool _managePaymentsHintVisible;
        private bool _onlinePaymentsEnabled;
        private string _customerName;
        private string _customerEmail;
        private string _customerPhone;
        private string _customerRequest;
        private string _huntDescription;
        private string _huntDirections;
        private string _outfitterAvatarUrl;
        private string _outfitterName;
        private string _outfitterDescription;
        private string _outfitterPhone;
        private bool _manageBookingVisible;
        private bool _changeDatesVisible;
        private bool _contactSupportVisible;
        private bool _bookingDetailsVisible;
        private string _requestTitle;
        private string _requestDescription;
        private bool _requestPanelVisible;

        /// <summary>
        /// Subscriptions are made on the main thread, so the handlers can set bound properties
        /// directly. Each command wraps one private method below; only PayDeposit uses the
        /// long-operation variant with a wait message.
        /// </summary>
        public HunterBookingDetailsViewModel(IBookingsService bookingsService, ICurrencyService currencyService)
        {
            _bookingsService = bookingsService;
            _currencyService = currencyService;

            _bookingUpdatedEventToken = Messenger.SubscribeOnMainThread<BookingUpdatedEvent>(OnBookingUpdated);
            _bookingMovedEventToken = Messenger.SubscribeOnMainThread<BookingMovedEvent>(OnBookingMoved);
            _bookingCanceledEventToken = Messenger.SubscribeOnMainThread<BookingCanceledEvent>(OnBookingCanceled);
            _paymentTransactionProcessedEventToken = Messenger.SubscribeOnMainThread<PaymentTransactionProcessedEvent>(OnPaymentTransactionProcessed);

            OpenReceiptCommand = CreateAsyncCommand(OpenReceipt);
            OpenHuntTermsCommand = CreateAsyncCommand(OpenHuntTerms);
            ShowOutfitterPaymentMethodsCommand = CreateAsyncCommand(ShowOutfitterPaymentMethods);
            SendMessageCommand = CreateAsyncCommand(SendMessage);
            PayDepositCommand = CreateLongOperationCommand(PayDeposit, message: "Please wait...");
            DialOutfitterCommand = CreateCommand(DialOutfitter);
            ShowCancellationPolicyCommand = CreateCommand(ShowCancellationPolicy);
            MoveCommand = CreateAsyncCommand(Move);
            CancelCommand = CreateAsyncCommand(Cancel);
            AskSupportCommand = CreateAsyncCommand(AskSupport);
            AcceptCommand = CreateAsyncCommand(Accept);
            DeclineCommand = CreateAsyncCommand(Decline);
            CloseCommand = CreateAsyncCommand(Close);
        }

        public string Title
        {
            get => _title;
            private set => SetProperty(ref _title, value);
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

        public bool ManagePaymentsVisible
        {
            get => _managePaymentsVisible;
            private set => SetProperty(ref _managePaymentsVisible, value);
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

        public bool DepositPending
        {
            get => _depositPending;
            private set => SetProperty(ref _depositPending, value);
        }

        public bool DepositOnlinePaymentAvailable
        {
            get => _depositOnlinePaymentAvailable;
            private set => SetProperty(ref _depositOnlinePaymentAvailable, value);
        }

        public decimal DepositCardPaymentFee
        {
            get => _depositCardPaymentFee;
            private set => SetProperty(ref _depositCardPaymentFee, value);
        }

        public string DepositAmountDescription
        {
            get => _depositAmountDescription;
            private set => SetProperty(ref _depositAmountDescription, value);
        }

        public string DepositDescription
        {
            get => _depositDescription;
            private set => SetProperty(ref _depositDescription, value);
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

        public string FinalAmountDescription
        {
            get => _finalAmountDescription;
            private set => SetProperty(ref _finalAmountDescription, value);
        }

        public string FinalDescription
        {
            get => _finalDescription;
            private set => SetProperty(ref _finalDescription, value);
        }

        public bool FinalDisabled
        {
            get => _finalDisabled;
            private set => SetProperty(ref _finalDisabled, value);
        }

        public bool ManagePaymentsHintVisible
        {
            get => _managePaymentsHintVisible;
            private set => SetProperty(ref _managePaymentsHintVisible, value);
        }

        public bool OnlinePaymentsEnabled
        {
            get => _onlinePaymentsEnabled;
            private set => SetProperty(ref _onlinePaymentsEnabled, value);
        }

        public string CustomerName
        {
            get => _customerName;
            private set => SetProperty(ref _customerName, value);
        }

        public string CustomerEmail
        {
            get => _customerEmail;
            private set => SetProperty(ref _customerEmail, value);
        }

        public string CustomerPhone
        {
            get => _customerPhone;
            private set => SetProperty(ref _customerPhone, value);
        }

        public string CustomerRequest
        {
            get => _customerRequest;
            private set => SetProperty(ref _customerRequest, value);
        }

        public string HuntDescription
        {
            get => _huntDescription;
            private set => SetProperty(ref _huntDescription, value);
        }

        public string HuntDirections
        {
            get => _huntDirections;
            private set => SetProperty(ref _huntDirections, value);
        }

        public string OutfitterAvatarUrl
        {
            get => _outfitterAvatarUrl;
            private set => SetProperty(ref _outfitterAvatarUrl, value);
        }

        public string OutfitterName
        {
            get => _outfitterName;
            private set => SetProperty(ref _outfitterName, value);
        }

        public string OutfitterDescription
        {
            get => _outfitterDescription;
            private set => SetProperty(ref _outfitterDescription, value);
        }

        public string OutfitterPhone
        {
            get => _outfitterPhone;
            private set => SetProperty(ref _outfitterPhone, value);
        }

        public bool ManageBookingVisible
        {
            get => _manageBookingVisible;
            private set => SetProperty(ref _manageBookingVisible, value);
        }

        public bool ChangeDatesVisible
        {
            get => _changeDatesVisible;
            private set => SetProperty(ref _changeDatesVisible, value);
        }

        public bool ContactSupportVisible
        {
            get => _contactSupportVisible;
            private set => SetProperty(ref _contactSupportVisible, value);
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
        /// Set only in Prepare from the view request; nothing else in this class reads it.
        /// </summary>
        public bool FromBooking => _fromBooking;


        /// <summary>
        /// Only stores the request values. Loading happens later in Initialize and ViewAppearing,
        /// which both depend on _bookingId and _key being set here.
        /// </summary>
        public override void Prepare(HunterBookingDetailsViewRequest parameter)
        {
            base.Prepare(parameter);

            _bookingId = parameter.BookingId;
            _key = parameter.Key;
            _fromBooking = parameter.FromBooking;
        }

        /// <summary>
        /// Fills the page from the cache only, so something can be shown before the network refresh
        /// in ViewAppearing completes. When the cache has no entry, the properties stay at their
        /// defaults.
        /// </summary>
        public override Task Initialize()
        {
            ExceptionGuardedCall(UpdateBookingFromCache);

            return base.Initialize();
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();

            // Marks this booking as the one on screen in the shared service while the page is
            // visible. ViewDisappearing clears the mark.
            _bookingsService.CurrentBookingId = _bookingId;

            // Each appearance, including a return from a child screen such as payment or cancel,
            // reloads with CachedWithUpdate so the page reflects changes made there.
            ExceptionGuardedCall(UpdateBooking);
        }

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();

            // Cleared on disappearing, so the service no longer sees this booking as current while
            // another page covers it.
            _bookingsService.CurrentBookingId = null;
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            // When the view is destroyed without finishing, the subscriptions stay active and this
            // instance keeps receiving booking events.
            if (!viewFinishing)
                return;

            // The messenger subscriptions are released only when the view finishes, not when
            // it disappears. Events for this booking still update a hidden page.
            _bookingUpdatedEventToken?.Dispose();
            _bookingMovedEventToken?.Dispose();
            _bookingCanceledEventToken?.Dispose();
            _paymentTransactionProcessedEventToken?.Dispose();
        }

        protected override void AppActivated()
        {
            base.AppActivated();

            // A refresh happens only when this page is the presented one, so reactivating the app
            // does not reload a page hidden under others.
            if (IsPresented)
            {
                ExceptionGuardedCall(UpdateBooking);
            }
        }
        

        public IMvxAsyncCommand OpenReceiptCommand { get; private set; }

        private async Task OpenReceipt()
        {
            // The receipt screen looks the booking up again from the id and key, rather than
            // receiving the loaded response.
            var request = new ReceiptViewRequest
            {
                BookingId = _bookingId,
                Key = _key
            };

            await NavigationService.Navigate<ReceiptViewModel, ReceiptViewRequest>(request);
        }


        public IMvxAsyncCommand OpenHuntTermsCommand { get; private set; }

        private async Task OpenHuntTerms()
        {
            // Copies the terms text from the loaded booking. The cancellation text comes from the
            // payment structure rather than the hunt description.
            var request = new HuntTermsViewRequest
            {
                ServicesIncludedInPrice = _booking.HuntDescription.ServicesIncludedInPrice,
                OtherServicesIncludedInPrice = _booking.HuntDescription.OtherServicesIncludedInPrice,
                ServicesNotIncludedInPrice = _booking.HuntDescription.ServicesNotIncludedInPrice,
                Wounding = _booking.HuntDescription.Wounding,
                Cancellation = _booking.PaymentStructure.Cancellation
            };

            await NavigationService.Navigate<HuntTermsViewModel, HuntTermsViewRequest>(request);
        }


        public IMvxAsyncCommand ShowOutfitterPaymentMethodsCommand { get; private set; }

        private async Task ShowOutfitterPaymentMethods()
        {
            // Passes the outfitter's deposit and final payment methods and bank details from the
            // loaded booking to the payment methods screen.
            var request = new OutfitterPaymentMethodsViewRequest
            {
                DepositPaymentMethods = _booking.Outfitter.DepositPaymentMethods,
                FinalPaymentMethods = _booking.Outfitter.FinalPaymentMethods,
                BankDetailsRequisites = _booking.Outfitter.BankDetailsRequisites
            };

            await NavigationService.Navigate<OutfitterPaymentMethodsViewModel, OutfitterPaymentMethodsViewRequest>(request);
        }


        public IMvxCommand DialOutfitterCommand { get; private set; }

        private void DialOutfitter()
        {
            // Reads the field behind OutfitterPhone, which UpdateBooking fills from the outfitter
            // data. An empty or missing number leaves the command doing nothing.
            if (!_outfitterPhone.IsEmpty())
            {
                Microsoft.Maui.ApplicationModel.Communication.PhoneDialer.Open(_outfitterPhone);
            }
        }
        
        
        public IMvxAsyncCommand PayDepositCommand { get; private set; }
        
        private async Task PayDeposit()
        {
            // Only the deposit payment's public id is sent, as a single-item array. The final
            // payment is never offered from this page. The source value tells the payment screen
            // that the payment is a booking deposit.
            var request = new PaymentOptionsViewRequest
            {
                PaymentIds = [_booking.Deposit.PublicId],
                Source = StripeTransactionSource.BookingDeposit
            };

            await NavigationService.Navigate<PaymentOptionsViewModel, PaymentOptionsViewRequest>(request);
        }
        
        
        public IMvxAsyncCommand SendMessageCommand { get; private set; }

        private async Task SendMessage()
        {
            // If the user does not end up authenticated, the method returns without opening the
            // chat.
            var loggedIn = await EnsureUserAuthenticated();

            if (!loggedIn)
            {
                return;
            }

            // Builds a chat with the outfitter for this booking, using the hunt name as its label.
            // It dereferences _booking, so a booking must already be loaded.
            var request = new ChatDetailsViewRequest(Models.Chat.ChatWithOutfitterForBooking(_bookingId, _booking.HuntDescription.HuntName), false);
            await NavigationService.Navigate<ChatDetailsViewModel, ChatDetailsViewRequest>(request);
        }


        public IMvxCommand ShowCancellationPolicyCommand { get; private set; }

        private void ShowCancellationPolicy()
        {
            // Shows the same cancellation text that OpenHuntTerms passes to the terms screen, but
            // in a plain message box.
            UserInteraction.ShowMessage("Cancellation policy", _booking.PaymentStructure.Cancellation);
        }


        public IMvxAsyncCommand MoveCommand { get; private set; }

        private async Task Move()
        {
            // The arrival date comes from the loaded booking's accommodation order, and the role
            // is passed as the literal "Hunter". When the move screen raises a BookingMovedEvent
            // for this booking, OnBookingMoved shows the confirmation.
            var request = new BookingMoveViewRequest
            {
                BookingId = _bookingId,
                Key = _key,
                UserRole = "Hunter",
                ArrivalDate = _booking.AccommodationOrder.ArrivalDate
            };

            await NavigationService.Navigate<BookingMoveViewModel, BookingMoveViewRequest>(request);
        }


        public IMvxAsyncCommand CancelCommand { get; private set; }

        private async Task Cancel()
        {
            // HunterCancel is the cancel type that OnBookingCanceled matches to show the success
            // message after the cancel screen completes.
            var request = new BookingCancelViewRequest
            {
                BookingId = _bookingId,
                Key = _key,
                CancelBookingType = CancelBookingType.HunterCancel
            };

            await NavigationService.Navigate<BookingCancelViewModel, BookingCancelViewRequest>(request);
        }


        public IMvxAsyncCommand AskSupportCommand { get; private set; }

        private async Task AskSupport()
        {
            var loggedIn = await EnsureUserAuthenticated();

            if (!loggedIn)
            {
                return;
            }

            // Support chat needs no booking data, so unlike SendMessage it works even when
            // _booking is null.
            var request = new ChatDetailsViewRequest(Models.Chat.ChatWithSupport(), true);
            await NavigationService.Navigate<ChatDetailsViewModel, ChatDetailsViewRequest>(request);
        }


        public IMvxAsyncCommand AcceptCommand { get; private set; }

        private async Task Accept()
        {
            // Only the pending state is checked, not who wrote the request; the accept button is
            // shown only through RequestPanelVisible, which also requires the outfitter as author.
            // When no request is pending, the method does nothing.
            if (_booking.LastVersion?.VersionState == BookingMoveDatesRequestState.Pending)
            {
                // After the service confirms, the page's own data is not reloaded here; the
                // message is only scheduled.
                await _bookingsService.ConfirmMoveHunterBooking(_bookingId, _key);
                NotifyBookingUpdate("New booking dates has been accepted.");
            }
        }

        public IMvxAsyncCommand DeclineCommand { get; private set; }

        private async Task Decline()
        {
            // Declining does not call the service directly. It opens the cancel screen with
            // HunterDeclineMove, which OnBookingCanceled later recognises to show the decline
            // message.
            if (_booking.LastVersion?.VersionState == BookingMoveDatesRequestState.Pending)
            {
                var cancelRequest = new BookingCancelViewRequest
                {
                    BookingId = _bookingId,
                    Key = _key,
                    CancelBookingType = CancelBookingType.HunterDeclineMove
                };

                await NavigationService.Navigate<BookingCancelViewModel, BookingCancelViewRequest>(cancelRequest);
            }
        }


        public IMvxAsyncCommand CloseCommand { get; private set; }

        private async Task Close()
        {
            await NavigationService.Close(this);
        }


        private async Task UpdateBookingFromCache()
        {
            // Reads the cache without a network call. A null result means nothing is cached, and
            // the properties are left untouched.
            _booking = await _bookingsService.GetHunterBookingDetails(DataReadMode.CachedOnly, _bookingId, _currencyService.CurrentCurrency, _key);

            if (_booking != null)
            {
                UpdateBooking(_booking);
            }
        }

        /// <summary>
        /// Fetches with CachedWithUpdate and applies the result without a null check, so the call
        /// relies on ExceptionGuardedCall at every call site.
        /// </summary>
        private async Task UpdateBooking()
        {
            _booking = await _bookingsService.GetHunterBookingDetails(DataReadMode.CachedWithUpdate, _bookingId, _currencyService.CurrentCurrency, _key);
            UpdateBooking(_booking);
        }

        /// <summary>
        /// Copies one booking response into every bindable property: title, state text, deposit and
        /// final payment, customer, hunt summary, outfitter, button visibility and the two
        /// date-change panels. The sections are independent and can be reordered, apart from
        /// BookingDetailsVisible, which is set after the content.
        /// </summary>
        private void UpdateBooking(GetBookingDetailsResponse booking)
        {
            // States other than these five leave Title at its previous value, so a state change to
            // an unlisted state keeps the old heading.
            if (booking.BookingState == BookingState.Inquiry)
            {
                Title = $"Thank you {booking.Customer.FirstName} {booking.Customer.LastName}.{Environment.NewLine}" +
                        $"Your booking will be confirmed soon!";
            }
            else if (booking.BookingState == BookingState.Confirmed)
            {
                Title = $"Congratulations {booking.Customer.FirstName} {booking.Customer.LastName}.{Environment.NewLine}" +
                        $"Your booking is confirmed!";
            }
            else if (booking.BookingState == BookingState.Completed)
            {
                Title = $"Booking is completed";
            }
            else if (booking.BookingState == BookingState.Cancelled)
            {
                Title = $"Booking is cancelled";
            }
            else if (booking.BookingState == BookingState.Declined)
            {
                Title = $"Booking is declined";
            }
            
            // An outgoing request is the hunter's own pending date change. The outfitter-authored
            // case is handled separately as the incoming panel near the end. The two panels cannot
            // both be visible, because each requires a different author.
            var hasOutgoingRequest = _booking.LastVersion != null &&
                                     _booking.LastVersion.Author == BookingMoveDatesRequestAuthor.Hunter &&
                                     _booking.LastVersion.VersionState == BookingMoveDatesRequestState.Pending;

            if (hasOutgoingRequest)
            {
                OutgoingRequestTitle = $"You requested new dates.";
                // Dates use the "d MMM yyyy" format: day without a leading zero, abbreviated month
                // name and four-digit year. The title and description are not cleared when the
                // panel hides; only the visibility flag changes.
                OutgoingRequestDescription = $"Requested dates: {_booking.LastVersion.ArrivalDate:d MMM yyyy} - {_booking.LastVersion.DepartureDate:d MMM yyyy}.\n" +
                                             $"Once the Outfitter confirms or declines the proposed date, you will receive an email notification.";
            }

            OutgoingRequestPanelVisible = hasOutgoingRequest;

            BookingNumber = booking.PublicId;
            BookingState = booking.BookingState;

            // Completed has no branch here, so a completed booking keeps whatever StateDescription
            // was set before, or null on the first load.
            if (booking.BookingState == BookingState.Inquiry)
            {
                StateDescription = $"Booking confirmation will be sent to your inbox {booking.Customer.Email}";
            }
            else if (booking.BookingState == BookingState.Confirmed)
            {
                StateDescription = $"You can find the confirmation email in your inbox {booking.Customer.Email}";
            }
            else if (booking.BookingState == BookingState.Cancelled)
            {
                StateDescription = $"Outfitter cancelled the booking with the following reason: {booking.BookingStateChangeReason}";
            }
            else if (booking.BookingState == BookingState.Declined)
            {
                StateDescription = $"Outfitter declined the booking with the following reason: {booking.BookingStateChangeReason}";
            }
            
            // Payments

            var price = booking.Price;

            var onlinePaymentsEnabled = booking.Outfitter.OnlinePaymentsEnabled;

            // The payment controls are shown only for confirmed bookings. The hint is shown only
            // for inquiries, so at most one of the two is visible.
            ManagePaymentsVisible = booking.BookingState == BookingState.Confirmed;
            ManagePaymentsHintVisible = booking.BookingState == BookingState.Inquiry;
            OnlinePaymentsEnabled = onlinePaymentsEnabled;
            
            // Deposit

            var depositPaid = booking.PaymentStructure.DepositIsPaid &&
                              booking.PaymentStructure.DepositBilledAmount == booking.PaymentStructure.DepositPaidAmount;

            // Pending means at least one deposit transaction is still NotPaid. An empty
            // transaction list gives false.
            var depositPending = booking.Deposit.PendingTransactions.Any(x => x.State == TransactionState.NotPaid);
            

            DepositAmount = new PriceViewModel(price.Currency, price.Deposit, false);
            DepositPaid = depositPaid;
            DepositPending = depositPending;
            // Online payment is offered only when the outfitter has it enabled, the deposit is not
            // fully paid and no transaction is pending. A partly paid deposit therefore still
            // offers online payment.
            DepositOnlinePaymentAvailable = onlinePaymentsEnabled && !depositPaid && !depositPending;

            // Cases by order: not flagged and pending gives "Pending"; flagged but billed and paid
            // differ gives "Paid" plus the currency's display name and the paid amount in N0
            // format, for example 1500 becomes "1,500" in an en-US culture; flagged and equal
            // gives "Paid"; anything else gives null.
            DepositAmountDescription = booking.PaymentStructure.DepositIsPaid switch
            {
                false when depositPending => "Pending",
                true when booking.PaymentStructure.DepositBilledAmount != booking.PaymentStructure.DepositPaidAmount => $"Paid {price.Currency.DisplayName()}{booking.PaymentStructure.DepositPaidAmount:N0}",
                true => "Paid",
                _ => null
            };

            // Without a deposit due date, the deposit is labelled "Not required" rather than shown
            // with a deadline.
            DepositDescription = price.DepositDate.HasValue
                ? $"Until {price.DepositDate.Value:d MMM yyyy}"
                : "Not required";
            
            // Final amount
            
            FinalAmount = new PriceViewModel(price.Currency, price.FinalPayment, false);
            // Uses the same rule as the deposit: the flag and equal billed and paid amounts are
            // both needed.
            FinalPaid = booking.PaymentStructure.FinalPaymentIsPaid &&
                        booking.PaymentStructure.FinalPaymentBilledAmount == booking.PaymentStructure.FinalPaymentPaidAmount;
            // Without a due date, the final payment is labelled "Onsite".
            FinalDescription = price.FinalPaymentDate.HasValue
                ? $"Until {price.FinalPaymentDate.Value:d MMM yyyy}"
                : "Onsite";
            // Uses only the deposit paid flag, not the amount check behind DepositPaid, so a
            // flagged but partly paid deposit still enables the final payment row.
            FinalDisabled = !_booking.PaymentStructure.DepositIsPaid;
            
            // Follows the same rules as the deposit description, except there is no pending case:
            // an unpaid final payment always gives null.
            FinalAmountDescription = booking.PaymentStructure.FinalPaymentIsPaid switch
            {
                true when booking.PaymentStructure.FinalPaymentBilledAmount != booking.PaymentStructure.FinalPaymentPaidAmount => $"Paid {price.Currency.DisplayName()}{booking.PaymentStructure.FinalPaymentPaidAmount:N0}",
                true => "Paid",
                _ => null
            };
            
            // Client

            CustomerName = booking.Customer.FirstName + " " + booking.Customer.LastName;
            CustomerEmail = booking.Customer.Email;
            CustomerPhone = booking.Customer.Phone;
            CustomerRequest = booking.CustomerRemarks;
            
            // Hunt

            var huntName = booking.HuntDescription.HuntName;
            // An empty region name gives only the country; otherwise the result is "Region,
            // Country".
            var territory = booking.HuntDescription.TerritoryCountryRegionName.IsEmpty() ? booking.HuntDescription.TerritoryCountryName : booking.HuntDescription.TerritoryCountryRegionName + ", " + booking.HuntDescription.TerritoryCountryName;
            var accommodation = booking.HuntDescription.AccommodationName;
            var huntersCount = booking.AccommodationOrder.HuntersCount;
            var guestsCount = booking.AccommodationOrder.GuestsCount;
            // Humanizer's ToQuantity pluralises by count: 1 gives "1 hunter" and 2 gives "2
            // hunters". With 2 hunters and 1 guest, the text becomes "2 hunters and 1 guest"; zero
            // guests are left out.
            var huntersCountString = "hunter".ToQuantity(huntersCount);

            if (guestsCount > 0)
            {
                huntersCountString += " and " + "guest".ToQuantity(guestsCount);
            }

            var datesString = $"\nDates of visit from {booking.AccommodationOrder.ArrivalDate:d MMM yyyy} to {booking.AccommodationOrder.DepartureDate:d MMM yyyy}.";
            // The order is name, location and party, then an accommodation line only when it is
            // non-empty, then the dates line, which starts with its own newline.
            var description = $"{huntName} located in {territory} for {huntersCountString}.";

            if (!accommodation.IsEmpty())
            {
                description += "\nAccommodation in " + accommodation + ".";
            }

            description += datesString;

            HuntDescription = description;
            HuntDirections = booking.HuntDescription.NavigationGuidelines;
            
            // Outfitter
            
            OutfitterAvatarUrl = booking.Outfitter.StaffMemberPhotoImageUri;
            OutfitterName = booking.Outfitter.ContactName;
            OutfitterDescription = booking.Outfitter.CompanyName;
            OutfitterPhone = booking.Outfitter.PhoneNumber;
            
            // Buttons
            
            ManageBookingVisible = booking.BookingState == BookingState.Inquiry || booking.BookingState == BookingState.Confirmed;
            ChangeDatesVisible = booking.BookingState == BookingState.Confirmed;
            ContactSupportVisible = booking.BookingState == BookingState.Inquiry || booking.BookingState == BookingState.Confirmed;
            
            BookingDetailsVisible = true;
            // SetProperty does not notify when the value is unchanged. This explicit raise makes
            // bindings see BookingDetailsVisible again on every update, even though it is already
            // true after the first load.
            RaisePropertyChanged(nameof(BookingDetailsVisible));

            // Incoming request panel
            
            var hasIncomingRequest = _booking.LastVersion != null &&
                                     _booking.LastVersion.Author == BookingMoveDatesRequestAuthor.Outfitter &&
                                     _booking.LastVersion.VersionState == BookingMoveDatesRequestState.Pending;

            if (hasIncomingRequest)
            {
                RequestTitle = "Please confirm new trip date";
                // The new arrival date is written with the full month name ("MMMM d, yyyy"),
                // unlike the abbreviated format used elsewhere on this page. Only the arrival date
                // is mentioned.
                RequestDescription = $"Outfitter requested a change of the trip date to {_booking.LastVersion.ArrivalDate:MMMM d, yyyy}. " +
                                     $"Please take a look and confirm the new date if your okay with it.";
            }

            RequestPanelVisible = hasIncomingRequest;
        }

        private void NotifyBookingUpdate(string message)
        {
            // The message is not shown at once. It is passed to Timer.SheduleAction with a delay
            // value of 100, so it appears after the current navigation or update has run.
            Timer.SheduleAction(() => UserInteraction.ShowInfo(message), 100);
        }
        
        /// <summary>
        /// The event carries the full updated booking, so it replaces _booking and the page is
        /// redrawn without calling the service. Events for other bookings, or events without a
        /// hunter booking, fail the id comparison and are ignored.
        /// </summary>
        private void OnBookingUpdated(BookingUpdatedEvent e)
        {
            if (_bookingId == e.HunterBooking?.PublicId)
            {
                _booking = e.HunterBooking;
                UpdateBooking(_booking);
            }
        }
        
        private void OnBookingMoved(BookingMovedEvent e)
        {
            if (_bookingId == e.BookingId)
            {
                // Only a message is shown; the booking data is refreshed by the next ViewAppearing
                // when the move screen closes.
                NotifyBookingUpdate("Request to change dates has been sent to the outfitter. You will receive notification once the outfitter approves or declines this request.");
            }
        }
        
        private void OnBookingCanceled(BookingCanceledEvent e)
        {
            if (_bookingId != e.BookingId)
            {
                return;
            }

            // Only the two hunter cancel types produce a message. Other cancel types for this
            // booking are ignored here.
            if (e.CancelType == CancelBookingType.HunterCancel)
            {
                NotifyBookingUpdate("Booking has been successfully cancelled.");
            }
            else if (e.CancelType == CancelBookingType.HunterDeclineMove)
            {
                NotifyBookingUpdate("New booking dates request has been declined.");
            }
        }
        
        private void OnPaymentTransactionProcessed(PaymentTransactionProcessedEvent e)
        {
            // There is no booking id filter, so any processed payment transaction triggers a full
            // refresh with CachedWithUpdate, even one for another booking.
            ExceptionGuardedCall(UpdateBooking);
        }
    }
}

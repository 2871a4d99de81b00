/*
 * Runs the hunt reservation screen. Prepare stores the hunt, booking parameters and currency, and
 * Initialize fills the contact fields from the current user, then loads booking details and
 * coupons in separate guarded calls. A discount reaches the receipt only through ApplyPromocode or
 * RemovePromocode, which ask the hunts service for a fresh price and record the server's voucher
 * in _voucherApplied. Checkout validates the four contact inputs, sends a booking request built
 * from the stored parameters and that voucher, and navigates to the booking details screen.
 * Messenger subscriptions keep login state, contact fields and coupons current until the view
 * finishes.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Commands.Bookings;
using Selrerix.Hunt.Commands.Hunts;
using Selrerix.Hunt.Commands.Security.User;
using Selrerix.Hunt.Commands.Vouchers.Hunter;
using Selrerix.Hunt.Domain.Booking;
using Selrerix.Hunt.Dto.Bookings;
using Selrerix.Hunt.Dto.Vouchers;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Infrastructure;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.BookingsHunterViewModels;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Microsoft.Maui.ApplicationModel;

namespace Selrerix.Hunt.ViewModels.HuntReserveViewModels
{
    /// <summary>
    /// Collects contact details for a hunt booking request, keeps the price receipt in step with
    /// any promo code or coupon, and submits the request.
    /// </summary>
    public class HuntReserveViewModel : PageViewModel<HuntReserveViewRequest>
    {
        /// <summary>
        /// The collection instance never changes; UpdateVouchersCollection clears or replaces its
        /// contents, so a binding made once keeps working.
        /// </summary>
        public MvxObservableCollection<VoucherItemViewModel> Vouchers { get; } = new MvxObservableCollection<VoucherItemViewModel>();
        
        public HuntReserveViewModel(IHuntsService huntsService, IBookingsService huntBookingService, IVouchersService vouchersService, IUrlService urlService)
        {
            _huntsService = huntsService;
            _huntBookingService = huntBookingService;
            _vouchersService = vouchersService;
            _urlService = urlService;
            
            // First name, last name and phone only need some text, while email must also match the
            // pattern in ValidateEmail; these delegates run only when ValidateCheckout calls
            // Validate.
            FirstName = new InputViewModel(ValidateEmpty);
            LastName = new InputViewModel(ValidateEmpty);
            Email = new InputViewModel(ValidateEmail);
            Phone = new InputViewModel(ValidateEmpty);
            BookingReceipt = new BookingReceiptViewModel();
            
            // RemovePromocodeCommand has to exist before Promocode can be cleared, because the
            // Promocode setter executes it.
            LoginCommand = CreateAsyncCommand(Login);
            SelectVoucherCommand = CreateCommand<VoucherItemViewModel>(SelectVoucher);
            ApplyPromocodeCommand = CreateAsyncCommand(ApplyPromocode);
            RemovePromocodeCommand = CreateAsyncCommand(RemovePromocode);
            OpenTermsLinkCommand = CreateAsyncCommand(OpenTermsLink);
            ShowCancellationPolicyCommand = CreateCommand(ShowCancellationPolicy);
            CheckoutCommand = CreateAsyncCommand(Checkout);

            // The tokens are kept in readonly fields so ViewDestroy can dispose them; the handlers
            // run on the main thread and may set bound properties directly.
            _userLoginEventToken = Messenger.SubscribeOnMainThread<LoggedInEvent>(OnUserLoggedIn);
            _userLogoutEventToken = Messenger.SubscribeOnMainThread<LoggedOutEvent>(OnUserLoggedOut);
            _userUpdatedEventToken = Messenger.SubscribeOnMainThread<UserUpdatedEvent>(OnUserUpdated);
        }

        /// <summary>
        /// Mirrors AuthenticationService.IsLoggedIn; it is read again at Initialize and on every
        /// login or logout event.
        /// </summary>
        public bool UserLoggedIn
        {
            get => _userLoggedIn;
            private set => SetProperty(ref _userLoggedIn, value);
        }

        public InputViewModel FirstName { get; private set; }
        public InputViewModel LastName { get; private set; }
        public InputViewModel Email { get; private set; }
        public InputViewModel Phone { get; private set; }
        
        public string OutfitterAvatarUrl
        {
            get => _outfitterAvatarUrl;
            private set => SetProperty(ref _outfitterAvatarUrl, value);
        }
        public string OutfitterTitle
        {
            get => _outfitterTitle;
            private set => SetProperty(ref _outfitterTitle, value);
        }
        /// <summary>
        /// Bound two-way and sent unchecked as Remarks in GetBookingRequest, so it may be null or
        /// empty at checkout.
        /// </summary>
        public string OutfitterRequest
        {
            get => _outfitterRequest;
            set => SetProperty(ref _outfitterRequest, value);
        }
        
        /// <summary>
        /// Only switching it off has a side effect; switching it on changes nothing but the flag.
        /// </summary>
        public bool HavePromocode
        {
            get => _havePromocode;
            set
            {
                if (SetProperty(ref _havePromocode, value))
                {
                    // Turning the promo code option off also clears the code, which in turn
                    // removes any discount already applied.
                    if (!_havePromocode)
                        Promocode = null;
                }
            }
        }
        /// <summary>
        /// Set only by UpdateVouchersCollection, from whether the last coupon response had any
        /// items.
        /// </summary>
        public bool HaveVouchers
        {
            get => _haveVouchers;
            private set => SetProperty(ref _haveVouchers, value);
        }
        
        /// <summary>
        /// Typing and SelectVoucher both write here, and ApplyPromocode reads the backing field.
        /// For example, with code A applied, picking coupon B shows B but leaves A's discount until
        /// Apply is run.
        /// </summary>
        public string Promocode
        {
            get => _promocode;
            set
            {
                var previous = _promocode;
                if (SetProperty(ref _promocode, value))
                {
                    // The applied discount is removed only when a non-empty code is cleared and a
                    // voucher is in place; editing one code into another keeps the discount until
                    // Apply is run again.
                    if (_voucherApplied != null && !previous.IsEmpty() && value.IsEmpty())
                        RemovePromocodeCommand.Execute();
                }
            }
        }
        
        public BookingReceiptViewModel BookingReceipt { get; private set; }
        /// <summary>
        /// True only while BookHunt runs in Checkout; the promo code commands show the progress
        /// overlay instead.
        /// </summary>
        public bool InProcess
        {
            get => _inProcess;
            private set => SetProperty(ref _inProcess, value);
        }
        /// <summary>
        /// Set to true after the first booking details load and never set back to false in this
        /// class.
        /// </summary>
        public bool DetailsUpdated
        {
            get => _detailsUpdated;
            private set => SetProperty(ref _detailsUpdated, value);
        }
        
        internal HuntDetails HuntDetails => _huntDetails;

        
        /// <summary>
        /// Runs before Initialize and stores the values that every later GetBookingParameters call
        /// builds on.
        /// </summary>
        public override void Prepare(HuntReserveViewRequest parameter)
        {
            base.Prepare(parameter);

            _huntDetails = parameter.HuntDetails;
            // A currency chosen with the booking takes priority; the hunt's own currency is used
            // only when none was given.
            _currency = parameter.BookingParameters.Currency ?? parameter.HuntDetails.Currency;
            // Kept as a template; each request takes its currency and promo code from the
            // arguments of GetBookingParameters, not from this value.
            _bookingParameters = parameter.BookingParameters;
        }

        public override Task Initialize()
        {
            // The login state and contact fields are read synchronously, so they show at once,
            // before either network load.
            UpdateUserLoginState();
            UpdateUserDetails();
            
            // Booking details and vouchers load independently, so a failure in one does not stop
            // the other.
            ExceptionGuardedCall(UpdateBooking);
            // ExceptionGuardedCall's result is not awaited, so Initialize returns while both loads
            // may still be running.
            ExceptionGuardedCall(UpdateVouchers);
            
            return base.Initialize();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            // When the view is torn down without finishing, the subscriptions stay active.
            if (!viewFinishing)
                return;
            
            _userLoginEventToken?.Dispose();
            _userLogoutEventToken?.Dispose();
            _userUpdatedEventToken?.Dispose();
        }


        public IMvxAsyncCommand LoginCommand { get; private set; }
        
        private async Task Login()
        {
            // The result of EnsureUserAuthenticated is not used here; UserLoggedIn and the coupons
            // are refreshed by OnUserLoggedIn when the login event arrives.
            await EnsureUserAuthenticated();
        }
        
        public IMvxAsyncCommand OpenTermsLinkCommand { get; private set; }
        
        private async Task OpenTermsLink()
        {
            // Opens the terms page through the MAUI Browser API.
            await Browser.OpenAsync(_urlService.TermsAndConditionsUrl);
        }

        public IMvxCommand ShowCancellationPolicyCommand { get; private set; }
        
        private void ShowCancellationPolicy()
        {
            // Uses _bookingDetails, which is set only after UpdateBooking has finished.
            if (_bookingDetails?.Hunt == null)
                return;
            UserInteraction.ShowMessage("Cancellation policy", _bookingDetails.Hunt.PaymentDetailsCancellation);
        }
        

        public IMvxAsyncCommand CheckoutCommand { get; private set; }

        private async Task Checkout()
        {
            // All contact fields are validated before anything is sent, so one error message
            // covers every missing field.
            var dataValid = ValidateCheckout(out string error);
            if (!dataValid)
            {
                UserInteraction.ShowError(error);
                return;
            }
            
            CreateBookingResponse bookingResult;
            
            InProcess = true;
            try
            {
                // The request carries only the code the server accepted (_voucherApplied), not
                // whatever is typed in the promo code box.
                var bookingParams = GetBookingParameters(_currency, _voucherApplied?.Code);
                var bookingRequest = GetBookingRequest(bookingParams);
                
                // BookHunt gets _bookingDetails exactly as UpdateBooking stored it, alongside the
                // hunt and the new request.
                bookingResult = await _huntBookingService.BookHunt(_huntDetails, _bookingDetails, bookingRequest);
            }
            finally
            {
                // InProcess is reset even when BookHunt throws; the exception still propagates and
                // navigation is skipped.
                InProcess = false;
            }
            
            // The next screen is told which booking to show by the id and key from the response;
            // FromBooking marks that it was reached right after booking.
            var request = new HunterBookingDetailsViewRequest 
            {
                BookingId = bookingResult.BookingId,
                Key = bookingResult.Key,
                
                FromBooking = true
            };
            await NavigationService.Navigate<HunterBookingDetailsViewModel, HunterBookingDetailsViewRequest>(request);
        }
        
        
        public IMvxCommand<VoucherItemViewModel> SelectVoucherCommand { get; private set; }
        
        private void SelectVoucher(VoucherItemViewModel item)
        {
            // Only fills the code box; no price is requested until ApplyPromocodeCommand runs, and
            // HavePromocode is not changed.
            Promocode = item.Voucher.Code;
        }
        
        
        public IMvxAsyncCommand ApplyPromocodeCommand { get; private set; }
        
        private async Task ApplyPromocode()
        {
            // A blank code gives an error and skips the price request, so the receipt and
            // _voucherApplied stay as they are.
            if (_promocode.IsEmpty())
            {
                UserInteraction.ShowError("Please enter promo-code or select coupon to apply your discount");
                return;
            }
            
            UserInteraction.StartProgress(null);
            try
            {
                // The typed code is priced here, unlike Checkout, which sends only
                // _voucherApplied.
                var parameters = GetBookingParameters(_currency, _promocode);
                
                var price = await _huntsService.GetHuntPrice(ConvertNewBookingParameters(parameters));
                // The server's answer decides the applied voucher; a code it rejects comes back as
                // no voucher rather than an error here.
                _voucherApplied = price.VoucherApplied;

                BookingReceipt.Update(price);
                
                // Signals a receipt refresh without changing DetailsUpdated, which stays true once
                // the booking details have loaded.
                await RaisePropertyChanged(nameof(DetailsUpdated));
                UserInteraction.ShowInfo("Promo-code or coupon has been applied! Check the price below.");
            }
            finally
            {
                UserInteraction.StopProgress();
            }
        }

        public IMvxAsyncCommand RemovePromocodeCommand { get; private set; }
        
        private async Task RemovePromocode()
        {
            // Nothing to undo when no voucher was accepted, so no price request is made.
            if (_voucherApplied == null)
                return;
            
            UserInteraction.StartProgress(null);
            try
            {
                // Leaving the promo code out prices the booking with no discount.
                var parameters = GetBookingParameters(_currency);

                var price = await _huntsService.GetHuntPrice(ConvertNewBookingParameters(parameters));
                // Cleared only after the new price arrives; if the request fails the old voucher
                // stays applied.
                _voucherApplied = null;

                BookingReceipt.Update(price);

                await RaisePropertyChanged(nameof(DetailsUpdated));
            }
            finally
            {
                UserInteraction.StopProgress();
            }
        }
        

        private void UpdateUserLoginState()
        {
            // Login state is read from AuthenticationService and not from the event, so both login
            // and logout handlers share this one method.
            UserLoggedIn = AuthenticationService.IsLoggedIn;
        }
        
        private void UpdateUserDetails()
        {
            // With no current user the fields keep whatever the user has typed.
            var user = AccountService.CurrentUser;
            if (user == null)
                return;

            // Only non-empty profile values are copied, so a profile update never blanks a field
            // the user has already typed.
            if (!user.FirstName.IsEmpty()) FirstName.Text = user.FirstName;
            if (!user.LastName.IsEmpty()) LastName.Text = user.LastName;
            if (!user.Email.IsEmpty()) Email.Text = user.Email;
            if (!user.Phone.IsEmpty()) Phone.Text = user.Phone;
        }
        
        private async Task UpdateBooking()
        {
            // The details are requested with the screen's currency and no promo code.
            _bookingDetails = await _huntBookingService.GetBookHuntDetails(GetBookingParameters(_currency));
            UpdateBookingDetails();
        }
        
        private void UpdateBookingDetails()
        {
            // For example, an outfitter named Ridge Lodge gives the title "Special request for
            // Ridge Lodge".
            OutfitterAvatarUrl = _bookingDetails.Outfitter.PhotoUrl;
            OutfitterTitle = $"Special request for {_bookingDetails.Outfitter.Name}";
            // The receipt is built from the loaded details together with the hunt and the original
            // booking parameters.
            BookingReceipt.Update(_bookingDetails, _huntDetails, _bookingParameters);
            
            DetailsUpdated = true;
        }
        
        private async Task UpdateVouchers()
        {
            // Coupons are fetched only for a signed-in user with the hunter role; others keep an
            // empty list and HaveVouchers stays false.
            if (!AuthenticationService.IsLoggedIn || !AccountService.CurrentUserRoles.ContainsHunterRole())
                return;

            // Coupons are matched against the booking with no promo code, so the list does not
            // depend on a code already typed.
            _vouchers = await _vouchersService.GetApplicableCoupons(ConvertNewBookingParameters(GetBookingParameters(_currency)));
            UpdateVouchersCollection();
        }
        
        private void UpdateVouchersCollection()
        {
            // Both HaveVouchers and the branch below are based on the same Items check, so the
            // flag and the list always agree.
            HaveVouchers = !_vouchers.Items.IsEmpty();
            
            if (_vouchers.Items.IsEmpty())
            {
                Vouchers.Clear();
                return;
            }
            
            // Each coupon is wrapped in a new item view model, and ReplaceWith swaps the whole
            // list in one step.
            var items = _vouchers.Items.Select(x => new VoucherItemViewModel(x));
            Vouchers.ReplaceWith(items);
        }
        
        /// <summary>
        /// A call that leaves out promocode gets null, which yields a request with no voucher code.
        /// </summary>
        private BookingParameters GetBookingParameters(Currency currency, string promocode = null)
        {
            // This copies the stored parameters only if BookingParameters is a struct; if it is a
            // class, each call overwrites the stored currency and promo code.
            var parameters = _bookingParameters;
            parameters.Currency = currency;
            parameters.PromoCode = promocode;
            return parameters;
        }

        /// <summary>
        /// SpeciesOrder entries are mapped TourSpeciesId to HuntSpeciesId; a null SpeciesOrder
        /// stays null rather than becoming an empty list.
        /// </summary>
        private NewBookingParametersDto ConvertNewBookingParameters(BookingParameters bookingParameters)
        {
            var spec = new NewBookingParametersDto
            {
                Currency = bookingParameters.Currency.Value,
                HuntId = bookingParameters.HuntId,
                
                ArrivalDate = bookingParameters.ArrivalDate,
                DepartureDate = bookingParameters.DepartureDate,
                NumberOfPackages = bookingParameters.NumberOfPackages,
                HuntersCount = bookingParameters.HuntersCount,
                GuestsCount = bookingParameters.GuestsCount,
                
                SpeciesOrder = bookingParameters.SpeciesOrder?
                    .Select(x => new NewBookingSpeciesOrderDto
                    {
                        HuntSpeciesId = x.TourSpeciesId,
                        Count = x.Count
                    })
                    .ToList(),
                
                VoucherCode = bookingParameters.PromoCode,
                SelectedAccommodationId = bookingParameters.SelectedAccommodationId
            };
            return spec;
        }

        /// <summary>
        /// Carries the same booking fields as ConvertNewBookingParameters plus the contact inputs
        /// and remarks.
        /// </summary>
        private CreateBookingRequest GetBookingRequest(BookingParameters bookingParameters)
        {
            var request = new CreateBookingRequest
            {
                Currency = bookingParameters.Currency.Value,
                HuntId = bookingParameters.HuntId,
                
                ArrivalDate = bookingParameters.ArrivalDate,
                DepartureDate = bookingParameters.DepartureDate,
                NumberOfPackages = bookingParameters.NumberOfPackages,
                HuntersCount = bookingParameters.HuntersCount,
                GuestsCount = bookingParameters.GuestsCount,
                
                SpeciesOrder = bookingParameters.SpeciesOrder?
                    .Select(x => new NewBookingSpeciesOrderDto
                    {
                        HuntSpeciesId = x.TourSpeciesId,
                        Count = x.Count
                    })
                    .ToList(),
                
                VoucherCode = bookingParameters.PromoCode,
                SelectedAccommodationId = bookingParameters.SelectedAccommodationId,
                
                BookingType = BookingType.Regular,
                FirstName = FirstName.Text,
                LastName = LastName.Text,
                Phone = Phone.Text,
                Email = Email.Text,
                Remarks = _outfitterRequest,
                TimezoneOffset = (int)DateTimeOffset.Now.Offset.TotalMinutes
            };
            return request;
        }
        
        
        private bool ValidateEmpty(string text)
        {
            // Any text the IsEmpty extension does not treat as empty counts as valid.
            return !text.IsEmpty();
        }
        
        private bool ValidateEmail(string text)
        {
            var regex = new Regex("^([\\w\\.\\-\\+]+)@([\\w\\-]+)((\\.(\\w){2,})+)$");
            return !text.IsEmpty() && regex.IsMatch(text);
        }
        
        /// <summary>
        /// Returns false with one shared message when any field is invalid, and true with a null
        /// error otherwise.
        /// </summary>
        private bool ValidateCheckout(out string error)
        {
            // Validate is called on every field, not stopping at the first failure, so each
            // invalid input shows its own state.
            FirstName.Validate();
            LastName.Validate();
            Email.Validate();
            Phone.Validate();
            
            if (FirstName.Valid == false 
                || LastName.Valid == false 
                || Email.Valid == false 
                || Phone.Valid == false)
            {
                error = "Please, provide full contact information to proceed";
                return false;
            }

            error = null;
            return true;
        }

        
        private void OnUserLoggedIn(LoggedInEvent e)
        {
            // The login state is refreshed first, because UpdateVouchers checks login and the
            // hunter role before fetching.
            UpdateUserLoginState();
            // Logging in can make coupons available, so they are fetched again; logging out leaves
            // the current list as it is.
            ExceptionGuardedCall(UpdateVouchers);
        }
        
        private void OnUserLoggedOut(LoggedOutEvent e)
        {
            UpdateUserLoginState();
        }
        
        private void OnUserUpdated(UserUpdatedEvent e)
        {
            // Goes through UpdateUserDetails, so only non-empty profile values replace what is in
            // the fields.
            UpdateUserDetails();
        }
        
        private readonly IHuntsService _huntsService;
        private readonly IBookingsService _huntBookingService;
        private readonly IVouchersService _vouchersService;
        private readonly IUrlService _urlService;

        private readonly MvxSubscriptionToken _userLoginEventToken;
        private readonly MvxSubscriptionToken _userLogoutEventToken;
        private readonly MvxSubscriptionToken _userUpdatedEventToken;

        private HuntDetails _huntDetails;
        private bool _userLoggedIn;
        private string _outfitterAvatarUrl;
        private string _outfitterTitle;
        private string _outfitterRequest;
        
        private Currency _currency;
        /// <summary>
        /// Holds the booking choices from Prepare, used as the base for every request.
        /// </summary>
        private BookingParameters _bookingParameters;
        /// <summary>
        /// Null until UpdateBooking finishes; ShowCancellationPolicy and Checkout read it.
        /// </summary>
        private GetHuntBookDetailsResponse _bookingDetails;
        
        private bool _havePromocode;
        private bool _haveVouchers;
        private string _promocode;
        /// <summary>
        /// Null until coupons are fetched for a signed-in hunter.
        /// </summary>
        private GetApplicableCouponsResponse _vouchers;
        /// <summary>
        /// Set only from a price response, so it holds the voucher the server accepted; Checkout
        /// sends its code, and RemovePromocode runs only when it is set.
        /// </summary>
        private VoucherDto _voucherApplied;
        
        private bool _inProcess;

        private bool _detailsUpdated;
    }
}

/*
 * Shows a booking's receipt. Prepare stores the booking id and key from the request. Initialize
 * then asks the bookings service for the booking details twice, first from the cache and then from
 * the web service, each time in the current currency and wrapped by ExceptionGuardedCall. Both
 * results feed the same BookingReceipt object and make it visible.
 */
using System.Threading.Tasks;
using Selrerix.Hunt.Commands.Bookings.Hunter;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Mobile.Services;
using Selrerix.Mobile.ViewModels;
using MvvmCross.Commands;

namespace Selrerix.Hunt.ViewModels.BookingsHunterViewModels
{
    public class ReceiptViewModel : PageViewModel<ReceiptViewRequest>
    {
        private string _bookingId;
        private string _key;
        private GetBookingDetailsResponse _booking;
        private readonly IBookingsService _bookingsService;
        private readonly ISettingsService _settingsService;
        private readonly ICurrencyService _currencyService;

        #region Public Fields

        /// <summary>
        /// Created once and updated in place by each load, so bound views keep referring to the
        /// same object.
        /// </summary>
        public BookingReceiptViewModel BookingReceipt { get; } = new BookingReceiptViewModel();

        private bool _receiptVisible;

        public bool ReceiptVisible
        {
            get => _receiptVisible;
            private set => SetProperty(ref _receiptVisible, value);
        }

        #endregion

        public ReceiptViewModel(IBookingsService bookingsService, ISettingsService settingsService, ICurrencyService currencyService)
        {
            _bookingsService = bookingsService;
            _settingsService = settingsService;
            _currencyService = currencyService;
            
            CloseCommand = CreateAsyncCommand("CloseCommand", Close);
        }

        public override void Prepare(ReceiptViewRequest parameter)
        {
            base.Prepare(parameter);

            _bookingId = parameter.BookingId;
            // The key is passed unchanged with every details request.
            _key = parameter.Key;
        }

        #region Lifetime

        public override Task Initialize()
        {
            // The cached read is started first so the receipt can appear before the web result,
            // which then overwrites it.
            ExceptionGuardedCall(UpdateReceiptFromCache);
            ExceptionGuardedCall(UpdateReceipt);
            return base.Initialize();
        }
        
        #endregion

        #region Close command

        public IMvxAsyncCommand CloseCommand { get; private set; }

        private async Task Close()
        {
            await NavigationService.Close(this);
        }

        #endregion

        #region Private helpers
        private async Task UpdateReceiptFromCache()
        {
            _booking = await _bookingsService.GetHunterBookingDetails(DataReadMode.GetFromCache, _bookingId, _currencyService.CurrentCurrency, _key);
            // A null cached result leaves the receipt untouched and hidden.
            if (_booking != null)
                UpdateReceipt(_booking);
        }
        
        private async Task UpdateReceipt()
        {
            _booking = await _bookingsService.GetHunterBookingDetails(DataReadMode.UpdateFromWebService, _bookingId, _currencyService.CurrentCurrency, _key);
            // Unlike the cache path, the web result is applied without a null check.
            UpdateReceipt(_booking);
        }
        
        private void UpdateReceipt(GetBookingDetailsResponse booking)
        {
            BookingReceipt.Update(booking);
            // The receipt becomes visible only once some details have been applied to it.
            ReceiptVisible = true;
        }

        #endregion
    }
}

/*
 * Turns one booking record from the bookings list response into ready-to-display text and price
 * objects for a single list row. Every display value is computed once in the constructor from the
 * record and its payment structure. Private helpers format the dates, the day count, the party
 * size and any pending date-change request, and nothing is recomputed later because all setters
 * are private. The raw record is kept in Booking so the list page can pick the next hunt and open
 * the booking's details.
 */
using System;
using System.Linq;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Commands.Bookings.Hunter;
using Selrerix.Hunt.Domain.Booking;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Humanizer;

namespace Selrerix.Hunt.ViewModels.BookingsHunterViewModels
{
    public class HunterBookingItemViewModel : ItemViewModel
    {
        public HunterBookingItemViewModel(GetBookingsResponse.Item booking, bool nextHunt)
        {
            HuntName = booking.HuntName;
            State = booking.BookingState;
            PendingRequestPanel = new InfoPanelViewModel(GetPendingRequestContent(booking));
            // The region is prepended only when present: region "Alberta" with country "Canada"
            // gives "Alberta, Canada", while an empty region gives just "Canada".
            Location = booking.TerritoryCountryRegionName.IsEmpty()
                ? booking.TerritoryCountryName
                : $"{booking.TerritoryCountryRegionName}, {booking.TerritoryCountryName}";
            // Combines the date range and the humanized day count, giving "<arrival> - <departure>
            // (7 days)" with both dates in d MMM yyyy form.
            Dates = $"{GetDatesPeriod(booking)} ({GetDaysCount(booking)})";
            Outfitter = booking.OutfitterCompanyName;
            Lodging = $"{booking.AccommodationName} ({GetPersonsDescription(booking)})";
            // Species with a zero count show the name only, and the rest are prefixed by their
            // count, so {2 Elk, 0 Moose} becomes "2 x Elk, Moose".
            Species = String.Join(", ",
                booking.SpeciesOrder.Select(x => x.Count != 0
                    ? $"{x.Count} x {x.DisplayName}"
                    : x.DisplayName).ToArray());

            // The first amount passed is the discounted total and the second is the undiscounted
            // total billed.
            FullAmount = new PriceViewModel(booking.CurrencyName, booking.PaymentStructure.TotalBilledWithDiscountAmount,
                booking.PaymentStructure.TotalBilledAmount);
            DepositAmount = new PriceViewModel(booking.CurrencyName, booking.PaymentStructure.DepositBilledAmount);
            // A missing deposit deadline means no deposit is asked for, which is shown as "Not
            // required".
            DepositDescription = (booking.PaymentStructure.PayDepositTill != null)
                ? $"Until {booking.PaymentStructure.PayDepositTill.Value:d MMM yyyy}"
                : "Not required";
            // Null while the deposit is unpaid, and "Paid" when the paid amount equals the billed
            // amount. Otherwise it shows the actual paid sum, with the currency name directly
            // followed by the amount using thousands separators and no decimals, so "$" and 1500
            // give "Paid $1,500".
            DepositAmountDescription = booking.PaymentStructure.DepositIsPaid ? (booking.PaymentStructure.DepositBilledAmount != booking.PaymentStructure.DepositPaidAmount ? $"Paid {booking.CurrencyName}{booking.PaymentStructure.DepositPaidAmount:N0}" : "Paid") : null;
            FinalAmount =
                new PriceViewModel(booking.CurrencyName, booking.PaymentStructure.FinalPaymentBilledAmount);
            // Without a final payment deadline the balance is shown as due "Onsite".
            FinalDescription = (booking.PaymentStructure.PayFinalPaymentTill != null)
                ? $"Until {booking.PaymentStructure.PayFinalPaymentTill.Value:d MMM yyyy}"
                : "Onsite";
            // Applies the same three-way rule as the deposit description to the final payment
            // amounts.
            FinalAmountDescription = booking.PaymentStructure.FinalPaymentIsPaid ? (booking.PaymentStructure.FinalPaymentBilledAmount != booking.PaymentStructure.FinalPaymentPaidAmount ?$"Paid {booking.CurrencyName}{booking.PaymentStructure.FinalPaymentPaidAmount:N0}" : "Paid") : null;

            // True only for the duplicate row the bookings page builds for the upcoming hunt; rows
            // built by GetBookingsPage pass false.
            NextHunt = nextHunt;

            Booking = booking;
        }

        #region Public properties

        private string _huntName;
        private BookingState _state;
        private InfoPanelViewModel _pendingRequestPanel;
        private string _location;
        private string _dates;
        private string _outfitter;
        private string _lodging;
        private string _species;
        private PriceViewModel _fullAmount;
        private PriceViewModel _depositAmount;
        private string _depositAmountDescription;
        private string _depositDescription;
        private PriceViewModel _finalAmount;
        private string _finalAmountDescription;
        private string _finalDescription;
        private bool _nextHunt;

        public string HuntName
        {
            get => _huntName;
            private set => SetProperty(ref _huntName, value);
        }

        public BookingState State
        {
            get => _state;
            private set => SetProperty(ref _state, value);
        }

        public InfoPanelViewModel PendingRequestPanel
        {
            get => _pendingRequestPanel;
            private set => SetProperty(ref _pendingRequestPanel, value);
        }

        public string Location
        {
            get => _location;
            private set => SetProperty(ref _location, value);
        }

        public string Dates
        {
            get => _dates;
            private set => SetProperty(ref _dates, value);
        }

        public string Outfitter
        {
            get => _outfitter;
            private set => SetProperty(ref _outfitter, value);
        }

        public string Lodging
        {
            get => _lodging;
            private set => SetProperty(ref _lodging, value);
        }

        public string Species
        {
            get => _species;
            private set => SetProperty(ref _species, value);
        }

        public PriceViewModel FullAmount
        {
            get => _fullAmount;
            private set => SetProperty(ref _fullAmount, value);
        }

        public PriceViewModel DepositAmount
        {
            get => _depositAmount;
            private set => SetProperty(ref _depositAmount, value);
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

        public bool NextHunt
        {
            get => _nextHunt;
            private set => SetProperty(ref _nextHunt, value);
        }

        #endregion

        #region Internal properties

        /// <summary>
        /// Raw record kept for HunterBookingsViewModel, which reads its state and arrival date to
        /// find the next hunt and its PublicId to open the details page.
        /// </summary>
        internal GetBookingsResponse.Item Booking { get; private set; }

        #endregion

        #region Private helpers

        private string GetPendingRequestContent(GetBookingsResponse.Item booking)
        {
            // A panel message is produced only for a pending date-change request that carries a
            // new arrival date. Otherwise null is returned and handed to the panel as its content.
            if (booking.LastVersionVersionState == Domain.Booking.BookingMoveDatesRequestState.Pending &&
                booking.LastVersionArrivalDate != null)
            {
                // Any author other than the outfitter is the current user, phrased as "You".
                var detailsAuthor = booking.LastVersionAuthor == Domain.Booking.BookingMoveDatesRequestAuthor.Outfitter
                    ? "Outfitter"
                    : "You";
                return $"{detailsAuthor} requested a date change from {booking.ArrivalDate:MMM d,yy} " +
                       $"to {booking.LastVersionArrivalDate.Value:MMM d,yy}";
            }

            return null;
        }

        private string GetDatesPeriod(GetBookingsResponse.Item booking)
        {
            return $"{booking.ArrivalDate:d MMM yyyy} - {booking.DepartureDate:d MMM yyyy}";
        }

        private string GetDaysCount(GetBookingsResponse.Item booking)
        {
            // Humanizer adds the singular or plural noun, so 1 gives "1 day" and 7 gives "7 days".
            return HuntUtils.GetDuration(booking.ArrivalDate, booking.DepartureDate).ToQuantity("day");
        }

        private string GetPersonsDescription(GetBookingsResponse.Item booking)
        {
            // Guests are appended only when their count is positive: 2 hunters and 0 guests give
            // "2 hunters", and 1 hunter and 3 guests give "1 hunter, 3 guests".
            var description = booking.HuntersCount.ToQuantity("hunter");
            if (booking.GuestsCount > 0)
                description += $", {booking.GuestsCount.ToQuantity("guest")}";
            return description;
        }

        #endregion
    }
}

/*
 * Turns one booking record from a bookings response into the display values for a single list row.
 * The constructor sets every property once through its private setter, using SetProperty for
 * change notification, and also keeps the raw record in Booking so the bookings page can read its
 * public id when a row is selected. The pending-request panel text comes from the record's
 * last-version fields and is null unless a date move is pending.
 */
using System;
using Selrerix.Hunt.Commands.Bookings.Outfitter;
using Selrerix.Hunt.Domain.Booking;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Humanizer;

namespace Selrerix.Hunt.ViewModels.BookingsOutfitterViewModels
{
    public class OutfitterBookingItemViewModel : ItemViewModel
    {
        private string _customerName;
        private InfoPanelViewModel _pendingRequestPanel;
        private string _bookingId;
        private DateTime _date;
        private string _hunt;
        private string _persons;
        private PriceViewModel _price;
        private BookingState _bookingState;

        public OutfitterBookingItemViewModel(GetBookingsResponse.Item booking)
        {
            // String concatenation turns a null first or last name into an empty string, so a
            // missing part leaves only a stray space.
            CustomerName = booking.CustomerFirstName + " " + booking.CustomerLastName;
            PendingRequestPanel = new InfoPanelViewModel(GetPendingRequestContent(booking));
            BookingId = booking.PublicId;
            Date = booking.ArrivalDate;
            Hunt = booking.HuntName;
            // Hunters and guests are counted together: 2 hunters and 1 guest give a quantity of 3,
            // and Humanizer prefixes the number and pluralizes the word to match it.
            Persons = "person".ToQuantity(booking.HuntersCount + booking.GuestsCount);
            Price = new PriceViewModel(booking.Currency, booking.TotalBilledAmount);
            BookingState = booking.BookingState;
            Booking = booking;
        }

        public string CustomerName
        {
            get => _customerName;
            private set => SetProperty(ref _customerName, value);
        }

        public InfoPanelViewModel PendingRequestPanel
        {
            get => _pendingRequestPanel;
            private set => SetProperty(ref _pendingRequestPanel, value);
        }

        public string BookingId
        {
            get => _bookingId;
            private set => SetProperty(ref _bookingId, value);
        }

        public DateTime Date
        {
            get => _date;
            private set => SetProperty(ref _date, value);
        }

        public string Hunt
        {
            get => _hunt;
            private set => SetProperty(ref _hunt, value);
        }

        public string Persons
        {
            get => _persons;
            private set => SetProperty(ref _persons, value);
        }

        public PriceViewModel Price
        {
            get => _price;
            private set => SetProperty(ref _price, value);
        }

        public BookingState BookingState
        {
            get => _bookingState;
            private set => SetProperty(ref _bookingState, value);
        }

        internal GetBookingsResponse.Item Booking { get; private set; }

        /// <summary>
        /// Builds text only for a pending move-dates request that carries a proposed arrival date.
        /// Any other state, or a pending request without a date, returns null, which becomes the
        /// panel's content.
        /// </summary>
        private string GetPendingRequestContent(GetBookingsResponse.Item booking)
        {
            var lastRequestState = booking.LastVersionVersionState;
            if (lastRequestState == BookingMoveDatesRequestState.Pending && booking.LastVersionArrivalDate.HasValue)
            {
                // Any author other than Hunter is shown as "You", as this row is seen by the
                // outfitter.
                var author = booking.LastVersionAuthor == BookingMoveDatesRequestAuthor.Hunter ? "Hunter" : "You";
                // Both dates use an abbreviated month, the day without padding, a comma and a
                // two-digit year.
                return $"{author} requested a date change from {booking.ArrivalDate:MMM d,yy} " +
                       $"to {booking.LastVersionArrivalDate.Value:MMM d,yy}";
            }

            return null;
        }
    }
}

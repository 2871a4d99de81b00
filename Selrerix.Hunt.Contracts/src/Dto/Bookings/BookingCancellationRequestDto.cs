/*
 * Records one request to cancel a booking: who asked and why, when it was made, and its current
 * state with the reason and person behind that state.
 */
using System;
using Selrerix.Hunt.Domain.Booking;

namespace Selrerix.Hunt.Dto.Bookings
{
    public class BookingCancellationRequestDto
    {
        public BookingCancellationRequestState State { get; set; }

        public string StateReason { get; set; }

        public string StateChangedBy { get; set; }

        public string Reason { get; set; }

        public DateTime RequestDate { get; set; }

        public string UserName { get; set; }
    }
}

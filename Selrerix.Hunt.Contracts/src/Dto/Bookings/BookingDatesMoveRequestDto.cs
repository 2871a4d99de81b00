/*
 * Carries a proposed new arrival and departure date pair for a booking, with its state, its author
 * and separate remarks from hunter and outfitter.
 */
using System;
using Selrerix.Hunt.Domain.Booking;

namespace Selrerix.Hunt.Dto.Bookings
{
    public class BookingDatesMoveRequestDto
    {
        public BookingMoveDatesRequestState VersionState { get; set; }

        public BookingMoveDatesRequestAuthor Author { get; set; }

        public string HunterRemarks { get; set; }

        public string OutfitterRemarks { get; set; }

        public DateTime ArrivalDate { get; set; }

        public DateTime DepartureDate { get; set; }
    }
}

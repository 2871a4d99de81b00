/*
 * Messenger message holding one updated booking from either the outfitter or the hunter command
 * namespace. The constructor chosen fills exactly one of the two properties and the other stays
 * null, so subscribers can test which kind of booking arrived.
 */
using Selrerix.Hunt.Commands.Bookings.Outfitter;
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class BookingUpdatedEvent : MvxMessage
    {
        public BookingUpdatedEvent(object sender, GetBookingDetailsResponse booking) 
            : base(sender)
        {
            OutfitterBooking = booking;
        }

        public BookingUpdatedEvent(object sender, Commands.Bookings.Hunter.GetBookingDetailsResponse booking)
            : base(sender)
        {
            HunterBooking = booking;
        }

        public GetBookingDetailsResponse OutfitterBooking { get; }
        public Commands.Bookings.Hunter.GetBookingDetailsResponse HunterBooking { get; }
    }
}

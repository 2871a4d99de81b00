/*
 * Messenger message naming a booking by its string id together with the CancelBookingType given;
 * both values are fixed once constructed.
 */
using Selrerix.Hunt.Models;
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class BookingCanceledEvent : MvxMessage
    {
        public BookingCanceledEvent(object sender, string bookingId, CancelBookingType cancelType) : 
            base(sender)
        {
            BookingId = bookingId;
            CancelType = cancelType;
        }

        public string BookingId { get; }
        public CancelBookingType CancelType { get; }
    }
}

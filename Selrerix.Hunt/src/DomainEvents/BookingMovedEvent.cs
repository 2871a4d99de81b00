/*
 * Messenger message carrying a booking id, the new DateTime and a comment string, all set in the
 * constructor and read-only afterwards.
 */
using System;

using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class BookingMovedEvent : MvxMessage
    {
        public BookingMovedEvent(object sender, string bookingId, DateTime newDate, string comment) : 
            base(sender)
        {
            BookingId = bookingId;
            NewDate = newDate;
            Comment = comment;
        }

        public string BookingId { get; }
        public DateTime NewDate { get; }
        public string Comment { get; }
    }
}

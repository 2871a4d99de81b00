/*
 * Messenger message reporting the outcome of booking a hunt. The first constructor marks success
 * and stores the booking id, while the second marks failure and stores the exception instead. As a
 * result BookingId is null on failure and Error is null on success. Both constructors keep the
 * HuntDetails and booking details passed in.
 */
using System;

using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Commands.Bookings;

using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class HuntBookingEvent : MvxMessage
    {
        public HuntBookingEvent(object sender, HuntDetails huntDetails, GetHuntBookDetailsResponse bookingDetails, string bookingId) 
            : base(sender)
        {
            Success = true;
            HuntDetails = huntDetails;
            BookingDetails = bookingDetails;
            BookingId = bookingId;
        }

        public HuntBookingEvent(object sender, HuntDetails huntDetails, GetHuntBookDetailsResponse bookingDetails, Exception error)
            : base(sender)
        {
            Success = false;
            Error = error;
            HuntDetails = huntDetails;
            BookingDetails = bookingDetails;
        }

        public bool Success { get; }
        public Exception Error { get; }

        public HuntDetails HuntDetails { get; }
        public GetHuntBookDetailsResponse BookingDetails { get; }
        public string BookingId { get; }
    }
}

/*
 * Reminder request for one booking. The booking id and the Push or Email type are set once in the
 * constructor and exposed through get-only properties.
 */
using System;

namespace Selrerix.Hunt.Commands.Jobs
{
    public class SendUnconfirmedBookingReminderRequest : ISelrerixRequest<VoidResponse>
    {
        public enum ReminderType { Push, Email }

        public SendUnconfirmedBookingReminderRequest(int bookingId, ReminderType type)
        {
            BookingId = bookingId;
            Type = type;
        }

        public int BookingId { get; }
        public ReminderType Type { get; }
    }
}

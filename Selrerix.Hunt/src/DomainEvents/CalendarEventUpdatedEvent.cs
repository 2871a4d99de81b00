/*
 * Messenger message for an updated calendar event, keeping the nullable int id exactly as passed.
 */
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class CalendarEventUpdatedEvent : MvxMessage
    {
        public CalendarEventUpdatedEvent(object sender, int? eventId) : base(sender)
        {
            EventId = eventId;
        }
    
        public int? EventId { get; }
    }
}

/*
 * Constructor-only request whose booking id is a string, unlike the int id of the
 * unconfirmed-booking reminder.
 */
namespace Selrerix.Hunt.Commands.Jobs
{
    public class SendUpcomingBookingReminderRequest : ISelrerixRequest<VoidResponse>
    {
        public SendUpcomingBookingReminderRequest(string bookingId)
        {
            BookingId = bookingId;
        }

        public string BookingId { get; }
    }
}

/*
 * Two kinds of calendar event edit: a block or an external booking.
 */
namespace Selrerix.Hunt.Models;

public enum CalendarEventEditType
{
    Block,
    ExternalBooking
}

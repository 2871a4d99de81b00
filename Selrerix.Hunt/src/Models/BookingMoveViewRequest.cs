/*
 * Navigation parameters for moving a booking to a new arrival date, including the user role.
 */
namespace Selrerix.Hunt.Models;

public class BookingMoveViewRequest
{
    public string BookingId { get; set; }

    public string Key { get; set; }

    public string UserRole { get; set; }

    public DateTime ArrivalDate { get; set; }
}

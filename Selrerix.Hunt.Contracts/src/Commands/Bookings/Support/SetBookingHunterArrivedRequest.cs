/*
 * Records whether the hunter arrived for a booking. The flag here is a plain bool, so it reads
 * false unless it is sent explicitly.
 */
namespace Selrerix.Hunt.Commands.Bookings.Support;

public class SetBookingHunterArrivedRequest : ISelrerixRequest<VoidResponse>
{
    public string BookingPublicId { get; private set; } = null!;

    public string UserName { get; private set; } = null!;

    public bool IsHunterArrived { get; set; }

    public void Extend(string bookingPublicId, string userName)
    {
        BookingPublicId = bookingPublicId;
        UserName = userName;
    }
}

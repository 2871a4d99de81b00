/*
 * Carries an outfitter declining a booking. The acting user is passed as one IUserInfo through
 * Extend, and Reason is optional.
 */
namespace Selrerix.Hunt.Commands.Bookings.Outfitter;

public class DeclineBookingRequest : ISelrerixRequest<VoidResponse>
{
    public string BookingPublicId { get; private set; } = null!;

    public IUserInfo User { get; private set; } = null!;

    public string? Key { get; set; }

    public string? Reason { get; set; }

    public void Extend(string bookingPublicId, IUserInfo user)
    {
        BookingPublicId = bookingPublicId;
        User = user;
    }
}

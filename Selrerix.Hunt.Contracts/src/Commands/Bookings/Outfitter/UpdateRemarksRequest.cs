/*
 * Sends new outfitter remarks for a booking; Remarks is nullable, so a request may carry none.
 */
namespace Selrerix.Hunt.Commands.Bookings.Outfitter;

public class UpdateRemarksRequest : ISelrerixRequest<VoidResponse>
{
    public string BookingPublicId { get; private set; } = null!;

    public string UserName { get; private set; } = null!;
    
    public string? Remarks { get; set; }

    public void Extend(string bookingPublicId, string userName)
    {
        BookingPublicId = bookingPublicId;
        UserName = userName;
    }
}

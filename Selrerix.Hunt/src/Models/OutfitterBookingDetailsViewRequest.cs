/*
 * Navigation parameter identifying the booking whose outfitter-side details are shown.
 */
namespace Selrerix.Hunt.Models;

public class OutfitterBookingDetailsViewRequest
{
    public string BookingId { get; set; }
}

/*
 * Asks for a count of one hunt species, given by its id.
 */
namespace Selrerix.Hunt.Dto.Bookings;

public class NewBookingSpeciesOrderDto
{
    public int HuntSpeciesId { get; set; }
    public int Count { get; set; }
}

/*
 * One animal line of a booking version, with an optional full HuntAnimalDto next to its id.
 */
using Selrerix.Hunt.Dto.Hunts;

namespace Selrerix.Hunt.Dto.Bookings;

public class BookingVersionHuntAnimalDto
{
    public int HuntAnimalId { get; set; }
    public HuntAnimalDto? HuntAnimal { get; set; }
    public string DisplayName { get; set; }
    public int Count { get; set; }
}

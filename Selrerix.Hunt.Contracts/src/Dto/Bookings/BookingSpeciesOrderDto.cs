/*
 * One species line in a booking: hunt animal id, display name, count, optional license fee, trophy
 * fee, percent and absolute discounts, and increment price text.
 */
namespace Selrerix.Hunt.Dto.Bookings;

public class BookingSpeciesOrderDto
{
    public int HuntAnimalId { get; set; }

    public string DisplayName { get; set; }
    public int Count { get; set; }

    public decimal? LicenseFee { get; set; }
    public decimal TrophyFee { get; set; }

public int PercentDiscount { get; set; }
    public decimal AbsoluteDiscount { get; set; }

    public string IncrementPrice { get; set; }
}

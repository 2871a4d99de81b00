/*
 * Holds hunter and guest rates that apply over a date range.
 */
namespace Selrerix.Hunt.Dto.Accommodations;

public class AccommodationRateDto
{
    public RangeDto<DateTime> Period { get; set; }
    public decimal HunterRate { get; set; }
    public decimal GuestRate { get; set; }
}

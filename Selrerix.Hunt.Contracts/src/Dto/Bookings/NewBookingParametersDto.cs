/*
 * Parameters for a new booking. Currency and hunt id are non-nullable, while dates, package,
 * hunter and guest counts, accommodation and voucher code are optional. Species orders and extras
 * are lists.
 */
namespace Selrerix.Hunt.Dto.Bookings;

public class NewBookingParametersDto
{
    public Currency Currency { get; set; }
    public int HuntId { get; set; }
    public DateTime? ArrivalDate { get; set; }
    public DateTime? DepartureDate { get; set; }
    public int? NumberOfPackages { get; set; }
    public int? HuntersCount { get; set; }
    public int? GuestsCount { get; set; }
    public int? SelectedAccommodationId { get; set; }
    public IList<NewBookingSpeciesOrderDto> SpeciesOrder { get; set; }
    public IList<BookingExtraPaidServiceDto> ExtraPaidServices { get; set; }
    public string? VoucherCode { get; set; }
}

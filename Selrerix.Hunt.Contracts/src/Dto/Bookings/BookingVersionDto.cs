/*
 * Records one version of a booking: when and by whom it was created, stay dates, optional
 * accommodation, hunter and guest counts, an optional package count, ordered animals, extra paid
 * services, total price and voucher discount.
 */
using Selrerix.Hunt.Dto.Accommodations;
using Selrerix.Hunt.Dto.Finance;
using Selrerix.Hunt.Dto.Hunts;

namespace Selrerix.Hunt.Dto.Bookings;

public class BookingVersionDto
{
    public DateTime CreationDate { get; set; }

    public string CreatedBy{get;set;}
    public DateTime ArrivalDate{get;set;}
    public DateTime DepartureDate{get;set;}

    public int? AccommodationId { get; set; }
    public AccommodationItemDto? Accommodation { get; set; }

    public int HuntersCount { get; set; }
    public int GuestsCount { get; set; }

    public int? NumberOfPackages { get; set; }


    public List<BookingVersionHuntAnimalDto> AnimalsOrder { get; set; }

    public List<BookingExtraPaidServiceDto> ExtraPaidServices { get; set; }

    public decimal TotalPrice { get; set; }
    public decimal VoucherDiscount { get; set; }
}

/*
 * Groups what a booking receipt shows: an optional hunt id, the hunt, the accommodation and its
 * order, the species order lines, and two HuntPriceDto values, Price and UserPrice.
 */
using Selrerix.Hunt.Dto.Accommodations;
using Selrerix.Hunt.Dto.Finance;
using Selrerix.Hunt.Dto.Hunts;

namespace Selrerix.Hunt.Dto.Bookings;

public class BookingReceiptDto
{
    public int? HuntId { get; set; }

    public BookingHuntDto Hunt{ get; set; }
    public AccommodationItemDto Accommodation { get; set; }
    public BookingAccommodationOrderDto AccommodationOrder { get; set; }
    public IList<BookingSpeciesOrderDto> SpeciesOrder { get; set; }

    public HuntPriceDto Price { get; set; }
    public HuntPriceDto UserPrice { get; set; }
}

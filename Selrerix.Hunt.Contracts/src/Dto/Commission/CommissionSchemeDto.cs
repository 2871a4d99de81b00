/*
 * Commission scheme: type, percent, optional country scope given both by id and by item, a minimum
 * repeat bookings count and a local-markets-only flag.
 */
using Selrerix.Hunt.Domain.Commission;
using Selrerix.Hunt.Dto.Destinations;

namespace Selrerix.Hunt.Dto.Commission
{
    public class CommissionSchemeDto
    {
        public CommissionSchemeType Type { get; set; }

        public decimal Percent { get; set; }

        public int? TerritoryCountryId { get; set; }

        public DestinationItemDto TerritoryCountry { get; set; }

        public int MinRepeatBookingsCount { get; set; }

        public bool LocalMarketsOnly { get; set; }
    }
}

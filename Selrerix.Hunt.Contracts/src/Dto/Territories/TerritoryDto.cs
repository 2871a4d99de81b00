/*
 * Extends the basic territory reference with world region, country and country region, each a
 * DestinationItemDto, plus a geolocation.
 */
namespace Selrerix.Hunt.Dto.Territories
{
    using Selrerix.Hunt.Dto.Destinations;

    public class TerritoryDto : TerritoryItemDto
    {
        public DestinationItemDto WorldRegion { get; set; }
        public DestinationItemDto Country { get; set; }
        public DestinationItemDto CountryRegion { get; set; }
        public GeolocationDto Geolocation { get; set; }
    }
}

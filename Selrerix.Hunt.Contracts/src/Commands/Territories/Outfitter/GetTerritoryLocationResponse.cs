/*
 * Describes where a territory is and how to reach it. It matches UpdateTerritoryLocationRequest
 * plus Country and CountryRegion, which the update does not carry.
 */
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Destinations;

namespace Selrerix.Hunt.Commands.Territories.Outfitter
{
  public class GetTerritoryLocationResponse : ISelrerixResponse
  {
    public DestinationItemDto Country { get; set; }
    public DestinationItemDto CountryRegion { get; set; }
    public GeolocationDto Geolocation { get; set; }
    public string NearestAirport { get; set; }
    public bool HasTransferFromAirport { get; set; }
    /// <summary>
    /// Distances are free-form strings, not numbers, so no unit is enforced.
    /// </summary>
    public string DistanceFromAirport { get; set; }
    public bool HasTransferFromRailway { get; set; }
    public string DistanceFromRailway { get; set; }
    public string NavigationGuidelines { get; set; }
  }
}

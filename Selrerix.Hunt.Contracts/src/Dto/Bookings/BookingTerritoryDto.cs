/*
 * Extends TerritoryDto with travel details: navigation guidelines, nearest airport, and transfer
 * flags and distance text for both airport and railway.
 */
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Dto.Territories;

namespace Selrerix.Hunt.Dto.Bookings;

public class BookingTerritoryDto : TerritoryDto
{
    public string? NavigationGuidelines { get; set; }
    public string? NearestAirport { get; set; }
    public bool HasTransferFromAirport { get; set; }
    public string DistanceFromAirport { get; set; }

    public bool HasTransferFromRailway { get; set; }
    public string DistanceFromRailway { get; set; }
}

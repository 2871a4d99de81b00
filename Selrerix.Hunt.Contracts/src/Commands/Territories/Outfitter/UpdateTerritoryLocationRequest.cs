/*
 * Sends how a territory is reached: coordinates, navigation guidelines, and airport and railway
 * transfer details, with the id and user names set through Extend. Country and region are absent,
 * so they appear only in the get response.
 */
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Dto.Destinations;
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Territories.Outfitter
{
  public class UpdateTerritoryLocationRequest : ISelrerixRequest<VoidResponse>
  {
    public void Extend(int territoryId, string userName, string realUserName)
    {
      TerritoryId = territoryId;
      UserName = userName;
      RealUserName = realUserName;
    }

    public int TerritoryId { get; private set; }
    public string UserName { get; private set; }
    public string RealUserName { get; private set; }

    public GeolocationDto Geolocation { get; set; }
    public string NavigationGuidelines { get; set; }
    public string NearestAirport { get; set; }
    /// <summary>
    /// Each transfer flag travels with a free-text distance string, and no check here ties the flag
    /// and the distance together.
    /// </summary>
    public bool HasTransferFromAirport { get; set; }
    public string DistanceFromAirport { get; set; }
    public bool HasTransferFromRailway { get; set; }
    public string DistanceFromRailway { get; set; }
  }
}

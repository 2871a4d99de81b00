/*
 * Sends a territory's entertainment links in the LinkedListItemDto form that the matching get
 * response returns.
 */
using Selrerix.Hunt.Dto;
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Territories.Outfitter
{
  public class UpdateTerritoryEntertainmentsRequest : ISelrerixRequest<VoidResponse>
  {
    /// <summary>
    /// Stores userName and realUserName separately, so both must be passed.
    /// </summary>
    public void Extend(int territoryId, string userName, string realUserName)
    {
      TerritoryId = territoryId;
      UserName = userName;
      RealUserName = realUserName;
    }

    public int TerritoryId { get; private set; }
    public string UserName { get; private set; }
    public string RealUserName { get; private set; }

    public List<LinkedListItemDto> Entertainments { get; set; }
  }
}

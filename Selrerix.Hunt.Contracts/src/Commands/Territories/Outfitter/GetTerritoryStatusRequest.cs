/*
 * Asks which components of a territory are incomplete or empty. TerritoryId and UserName come only
 * from Extend.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Territories.Outfitter
{
  public class GetTerritoryStatusRequest : ISelrerixRequest<GetTerritoryStatusResponse>
  {
    public void Extend(int territoryId, string userName)
    {
      TerritoryId = territoryId;
      UserName = userName;
    }

    public int TerritoryId { get; private set; }
    public string UserName { get; private set; }
  }
}

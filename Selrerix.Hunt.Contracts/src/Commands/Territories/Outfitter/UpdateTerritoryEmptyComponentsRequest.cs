/*
 * Sends a new EmptyComponents value for a territory, taken from the body, while the territory id
 * and user name come from Extend. Unlike the other territory updates, it takes no realUserName.
 */
using Selrerix.Hunt.Domain.Territories;
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Territories.Outfitter
{
  public class UpdateTerritoryEmptyComponentsRequest : ISelrerixRequest<VoidResponse>
  {
    public void Extend(int territoryId, string userName)
    {
      TerritoryId = territoryId;
      UserName = userName;
    }

    public int TerritoryId { get; private set; }
    public string UserName { get; private set; }

    public TerritoryComponents EmptyComponents { get; set; }
  }
}

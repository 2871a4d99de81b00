/*
 * Deletes a territory. Unlike its siblings, it takes the id and both user names in a constructor,
 * so no instance exists without them and they cannot change afterwards.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Territories.Outfitter
{
  public class DeleteTerritoryRequest : ISelrerixRequest<VoidResponse>
  {
    public DeleteTerritoryRequest(int territoryId, string userName, string realUserName)
    {
      TerritoryId = territoryId;
      UserName = userName;
      RealUserName = realUserName;
    }

    public int TerritoryId { get; private set; }
    public string UserName { get; private set; }
    public string RealUserName { get; private set; }
  }
}

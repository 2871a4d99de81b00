/*
 * Copies the territory given by TerritoryId under a new Name and returns CopyTerritoryResponse.
 * TerritoryId and both user names can be set only through Extend.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Territories.Outfitter
{
  public class CopyTerritoryRequest : ISelrerixRequest<CopyTerritoryResponse>
  {
    /// <summary>
    /// userName and realUserName are kept as separate values, so callers must pass both.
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

    public string Name { get; set; }
  }
}

/*
 * Creates a territory from just a Name, with the two user names set through Extend. The response
 * returns an Id.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Territories.Outfitter
{
  public class CreateTerritoryRequest : ISelrerixRequest<CreateTerritoryResponse>
  {
    public void Extend(string userName, string realUserName)
    {
      UserName = userName;
      RealUserName = realUserName;
    }

    public string UserName { get; private set; }
    public string RealUserName { get; private set; }

    public string Name { get; set; }
  }
}

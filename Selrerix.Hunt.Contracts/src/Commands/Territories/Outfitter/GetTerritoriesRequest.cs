/*
 * Lists territories for the user name given to Extend, filtered by a Query string, and is answered
 * by GetTerritoriesResponse.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Territories.Outfitter
{
  public class GetTerritoriesRequest : ISelrerixRequest<GetTerritoriesResponse>
  {
    public void Extend(string userName)
    {
      UserName = userName;
    }

    public string UserName { get; private set; }

    public string Query { get; set; }
  }
}

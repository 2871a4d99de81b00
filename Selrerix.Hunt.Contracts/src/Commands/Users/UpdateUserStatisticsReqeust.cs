/*
 * Carries a user name and an agent for a statistics update. Both are fixed by the only
 * constructor, so no instance exists without them.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Users
{
  public class UpdateUserStatisticsReqeust : ISelrerixRequest<VoidResponse>
  {
    public string UserName { get; private set; }
    public SelrerixAgent SelrerixAgent { get; private set; }

    public UpdateUserStatisticsReqeust(string userName, SelrerixAgent selrerixAgent)
    {
      UserName = userName;
      SelrerixAgent = selrerixAgent;
    }
  }
}

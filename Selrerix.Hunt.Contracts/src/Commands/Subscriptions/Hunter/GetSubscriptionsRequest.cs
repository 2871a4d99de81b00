/*
 * Pages through subscriptions for the user name supplied by Extend. PageIndex and PageSize are
 * nullable, so either may arrive unset.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Subscriptions.Hunter
{
  public class GetSubscriptionsRequest : ISelrerixRequest<GetSubscriptionsResponse>, IPagedRequest
  {
    public void Extend(string userName)
    {
      UserName = userName;
    }

    public string UserName { get; private set; }

    public int? PageIndex { get; set; }
    public int? PageSize { get; set; }
  }
}

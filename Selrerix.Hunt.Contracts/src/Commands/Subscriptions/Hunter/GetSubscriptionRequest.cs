/*
 * Asks for one subscription, answered by GetSubscriptionResponse. It has the same shape as the
 * delete request.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Subscriptions.Hunter
{
  public class GetSubscriptionRequest : ISelrerixRequest<GetSubscriptionResponse>
  {
    /// <summary>
    /// The id argument is stored in SubscriptionId, which otherwise keeps the int default of 0.
    /// </summary>
    public void Extend(int id, string optionalUserName)
    {
      SubscriptionId = id;
      OptionalUserName = optionalUserName;
    }

    public int SubscriptionId { get; private set; }

    public string OptionalUserName { get; private set; }

    public string UserPublicId { get; set; }

  }
}

/*
 * Sets the Unsubscribe flag for one subscription. The id and an optional user name come from
 * Extend, while UserPublicId and Unsubscribe have public setters.
 */
namespace Selrerix.Hunt.Commands.Subscriptions.Hunter;

public class UnsubscribeFromSuggestionsRequest : ISelrerixRequest<VoidResponse>
{
    public int SubscriptionId { get; private set; }
    public string? OptionalUserName { get; private set; }
    
    public string UserPublicId { get; set; }
    public bool Unsubscribe { get; set; }

    public void Extend(int id, string optionalUserName)
    {
        SubscriptionId = id;
        OptionalUserName = optionalUserName;
    }
}

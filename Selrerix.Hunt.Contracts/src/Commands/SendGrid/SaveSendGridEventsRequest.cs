/*
 * Wraps a raw JSON string of SendGrid events, set once by the constructor.
 */
namespace Selrerix.Hunt.Commands.SendGrid;

public class SaveSendGridEventsRequest : ISelrerixRequest<VoidResponse>
{
    public string JsonEvents { get; private set; }

    public SaveSendGridEventsRequest(string jsonEvents)
    {
        JsonEvents = jsonEvents;
    }
}

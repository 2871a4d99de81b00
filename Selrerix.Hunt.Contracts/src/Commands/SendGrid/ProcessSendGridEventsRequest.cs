/*
 * Carries no fields; sending it is the whole request.
 */
namespace Selrerix.Hunt.Commands.SendGrid;

public class ProcessSendGridEventsRequest : ISelrerixRequest<VoidResponse>
{
}

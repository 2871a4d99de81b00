namespace Selrerix.Hunt.Commands.Jobs
{
    /// <summary>
    /// Carries no data; the request type alone identifies the job.
    /// </summary>
    public class SendSubscriptionWidenSuggestionRequest : ISelrerixRequest<VoidResponse>
    {
    }
}

/*
 * Job request naming one subscription and the currency to use for it.
 */
namespace Selrerix.Hunt.Commands.Jobs
{
    public class SendSubscriptionOutfitterIntroductionRequest : ISelrerixRequest<VoidResponse>
    {
        public int SubscriptionId { get; set; }
        public Currency Currency { get; set; }
    }
}

/*
 * Returns a subscription's Id with the same SearchFilterDto type that CreateSubscriptionRequest
 * takes.
 */
using Selrerix.Hunt.Dto.SearchFilters;

namespace Selrerix.Hunt.Commands.Subscriptions.Hunter
{
  public class GetSubscriptionResponse : ISelrerixResponse
  {
    public int Id { get; set; }
    public SearchFilterDto SearchFilter { get; set; }
  }
}

/*
 * Paged review search scoped to one outfitter id, which stays zero unless assigned.
 */
namespace Selrerix.Hunt.Commands.Reviews.Support;

public class GetReviewsRequest : ISelrerixRequest<GetReviewsResponse>, IPagedRequest
{
    public int OutfitterId { get; set; }
    public int? PageIndex { get; set; }
    public int? PageSize { get; set; }
    public string Query { get; set; }
}

/*
 * Query for a paged public review list, optionally narrowed by outfitter and destination, filtered
 * by one sentiment category and sorted by a chosen key and direction. Every field is nullable, so
 * each one may be left out.
 */
namespace Selrerix.Hunt.Commands.Reviews;

public class GetReviewsRequest : ISelrerixRequest<GetReviewsResponse>, IPagedRequest
{
    public int? OutfitterId { get; set; }
    public string? Destination { get; set; }
    public int? PageIndex { get; set; }
    public int? PageSize { get; set; }
    public FilterCategory? Filter { get; set; }
    public OrderCategory? Order { get; set; }
    public bool? Desc { get; set; }

    public enum FilterCategory
    {
        Negaitve,
        Satisfactory,
        Positive
    }

    public enum OrderCategory
    {
        Relevance,
        Date,
        Rating
    }
}

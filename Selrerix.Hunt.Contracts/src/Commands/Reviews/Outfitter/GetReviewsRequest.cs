/*
 * Paged review search for the user that Extend names. It has the same shape as the hunter-side
 * request but is a separate type.
 */
namespace Selrerix.Hunt.Commands.Reviews.Outfitter;

public class GetReviewsRequest : ISelrerixRequest<GetReviewsResponse>, IPagedRequest
{
    public string UserName { get; private set; }
    public int? PageIndex { get; set; }
    public int? PageSize { get; set; }
    public string Query { get; set; }

    public void Extend(string userName)
    {
        UserName = userName;
    }
}

/*
 * Paged review search for the user that Extend names; page index, page size and query may each be
 * left unset.
 */
namespace Selrerix.Hunt.Commands.Reviews.Hunter;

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

/*
 * Fetches one review by public id for a user name; both values are assigned only through Extend.
 */
namespace Selrerix.Hunt.Commands.Reviews.Outfitter;

public class GetReviewRequest : ISelrerixRequest<GetReviewResponse>
{
    public string ReviewPublicId { get; private set; }
    public string UserName { get; private set; }

    public void Extend(string reviewPublicId, string userName)
    {
        ReviewPublicId = reviewPublicId;
        UserName = userName;
    }
}

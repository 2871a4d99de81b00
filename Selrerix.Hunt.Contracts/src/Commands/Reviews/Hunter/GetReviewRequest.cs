/*
 * Fetches one review by public id, which only Extend can assign through the private setter.
 */
namespace Selrerix.Hunt.Commands.Reviews.Hunter;

public class GetReviewRequest : ISelrerixRequest<GetReviewResponse>
{
    public string ReviewPublicId { get; private set; }

    public void Extend(string reviewPublicId)
    {
        ReviewPublicId = reviewPublicId;
    }
}

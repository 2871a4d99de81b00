/*
 * Adds a comment to a review. The review id and user name come only through Extend, while Comment
 * has a public setter.
 */
namespace Selrerix.Hunt.Commands.Reviews.Outfitter;

public class AddReviewCommentRequest : ISelrerixRequest<VoidResponse>
{
    public string ReviewPublicId { get; private set; }
    public string UserName { get; private set; }
    public string Comment { get; set; }

    public void Extend(string reviewPublicId, string userName)
    {
        ReviewPublicId = reviewPublicId;
        UserName = userName;
    }
}

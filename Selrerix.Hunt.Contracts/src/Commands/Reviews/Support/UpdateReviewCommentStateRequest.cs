/*
 * Carries a new comment state for a review. The review id, user name and state have private
 * setters and are assigned together by Extend, so all three stay at their defaults until it runs.
 */
namespace Selrerix.Hunt.Commands.Reviews.Support;

public class UpdateReviewCommentStateRequest : ISelrerixRequest<VoidResponse>
{
    public string ReviewPublicId { get; private set; }
    public string UserName { get; private set; }
    public Domain.Review.CommentState CommentState { get; private set; }

    public void Extend(string reviewPublicId, string userName, Domain.Review.CommentState commentState)
    {
        ReviewPublicId = reviewPublicId;
        UserName = userName;
        CommentState = commentState;
    }
}

/*
 * Comment states with explicit values, from NotStarted at 0 through Rejected at 3.
 */
namespace Selrerix.Hunt.Domain.Review;

public enum CommentState
{
    NotStarted = 0,
    Submitted = 1,
    Approved = 2,
    Rejected = 3
}

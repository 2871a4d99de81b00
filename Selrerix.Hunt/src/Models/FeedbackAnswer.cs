/*
 * Feedback answers with fixed values; Ignored is zero, so a default answer reads as ignored.
 */
namespace Selrerix.Hunt.Models
{
    public enum FeedbackAnswer
    {
        Ignored = 0,
        Liked = 1,
        Disliked = 2
    }
}

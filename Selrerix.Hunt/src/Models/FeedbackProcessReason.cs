/*
 * Three feedback process reasons: booking completed, chat closed, hunt details closed.
 */
namespace Selrerix.Hunt.Models
{
    public enum FeedbackProcessReason
    {
        BookingCompleted,
        ChatClosed,
        HuntsDetailsClosed
    }
}

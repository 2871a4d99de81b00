/*
 * Tracks when feedback was requested, the answer given, and usage counts such as chat messages and
 * hunt views.
 */
namespace Selrerix.Hunt.Models;

public class FeedbackInfo
{
    public DateTime? RequestDate { get; set; }

    public FeedbackAnswer? Answer { get; set; }

    public bool BookingCompleted { get; set; }

    public int ChatMessagesSent { get; set; }

    public int HuntsViewsCount { get; set; }
}

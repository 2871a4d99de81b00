namespace Selrerix.Hunt.Domain.MobileApp;

/// <summary>
/// The numbers follow declaration order, starting with NoAnswer at 0.
/// </summary>
public enum MobileAppReviewDecision
{
    NoAnswer,
    Like,
    DontLike,

    // The names the app reads, joined to the decisions above.
    Liked = Like, Disliked = DontLike, Ignored = NoAnswer
}

/*
 * Updates a hunter review, found by its int id, with a new key, rating and comment.
 */
using Selrerix.Hunt.Domain.Review;

namespace Selrerix.Hunt.Commands.HunterReviews.Outfitter;

public class UpdateHunterReviewRequest : ISelrerixRequest<VoidResponse>
{
    /// <summary>
    /// The only way to set the rating id and the optional user name.
    /// </summary>
    public void Extend(int hunterRatingId, string optionalUserName)
    {
        HunterRatingId = hunterRatingId;
        OptionalUserName = optionalUserName;
    }

    public int HunterRatingId { get; private set; }

    public string OptionalUserName { get; private set; }

    public string Key { get; set; }

    public Rating Rating { get; set; }

    public string Comment { get; set; }
}

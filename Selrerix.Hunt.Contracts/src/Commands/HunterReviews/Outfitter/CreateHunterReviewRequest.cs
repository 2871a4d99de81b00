/*
 * Creates a review of a hunter for a booking, with a key, a rating and a comment; the optional
 * user name arrives through Extend.
 */
using Selrerix.Hunt.Domain.Review;

namespace Selrerix.Hunt.Commands.HunterReviews.Outfitter;

public class CreateHunterReviewRequest : ISelrerixRequest<VoidResponse>
{
    public void Extend(string optionalUserName)
    {
        OptionalUserName = optionalUserName;
    }

    public string OptionalUserName { get; private set; }

    public string BookingPublicId { get; set; }

    public string Key { get; set; }

    public Rating Rating { get; set; }

    public string Comment { get; set; }
}

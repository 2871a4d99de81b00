/*
 * Returns a review in the shared review shape, plus hunter-only fields: a nullable rating,
 * suggestions text and two flags.
 */
using Selrerix.Hunt.Domain;
using Review = Selrerix.Hunt.Domain.Review;

namespace Selrerix.Hunt.Commands.Reviews.Hunter;

public class GetReviewResponse : Dto.Reviews.ReviewDto, ISelrerixResponse
{
    public Review.Rating? SelrerixExperience { get; set; }
    public string SelrerixSuggestions { get; set; }
    public bool ShareMyTrophyPhotos { get; set; }
    public bool HasAccommodation { get; set; }
}

/*
 * Paged result of review items, each extending the shared review shape with a list of trophy
 * photos.
 */
using System.Collections.Generic;
using Selrerix.Hunt.Dto;

namespace Selrerix.Hunt.Commands.Reviews;

public class GetReviewsResponse : PagedResponse<GetReviewsResponse.ReviewDto>, ISelrerixResponse
{
    public class ReviewDto : Dto.Reviews.ReviewDto
    {
        public IList<ImageDto> TrophyPhotos { get; set; }
    }
}

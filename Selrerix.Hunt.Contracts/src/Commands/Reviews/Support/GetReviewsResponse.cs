/*
 * Paged review items extended with the booking id, both parties as user records, and the outfitter
 * comment state. That state uses the same enum that UpdateReviewCommentStateRequest carries.
 */
using Selrerix.Hunt.Domain;
using Review = Selrerix.Hunt.Domain.Review;
using Selrerix.Hunt.Dto;

namespace Selrerix.Hunt.Commands.Reviews.Support;

public class GetReviewsResponse : PagedResponse<GetReviewsResponse.ReviewDto>, ISelrerixResponse
{
    public class ReviewDto : Dto.Reviews.ReviewItemDto
    {
        public string BookingPublicId { get; set; }
        public UserDto Hunter { get; set; }
        public UserDto Outfitter { get; set; }
        public Review.CommentState OutfitterCommentState { get; set; }
    }
}

/*
 * Paged list of the shared review shape with no extra fields.
 */
using Selrerix.Hunt.Dto.Reviews;

namespace Selrerix.Hunt.Commands.Reviews.Outfitter;

public class GetReviewsResponse : PagedResponse<ReviewDto>, ISelrerixResponse
{
}

/*
 * Returns the shared review shape unchanged, adding no fields.
 */
namespace Selrerix.Hunt.Commands.Reviews.Outfitter;

public class GetReviewResponse : Dto.Reviews.ReviewDto, ISelrerixResponse
{
}

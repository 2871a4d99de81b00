/*
 * Carries back the review's public id as its only field.
 */
namespace Selrerix.Hunt.Commands.Reviews.Hunter;

public class CreateReviewResponse : ISelrerixResponse
{
    public string ReviewPublicId { get; set; }
}

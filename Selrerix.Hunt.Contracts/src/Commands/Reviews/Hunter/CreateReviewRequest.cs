/*
 * Starts a review for the booking named by its public id; UserName stays null until Extend sets
 * it.
 */
namespace Selrerix.Hunt.Commands.Reviews.Hunter;

public class CreateReviewRequest : ISelrerixRequest<CreateReviewResponse>
{
    public string UserName { get; private set; }
    
    public string BookingPublicId { get; set; }

    public void Extend(string userName)
    {
        UserName = userName;
    }
}

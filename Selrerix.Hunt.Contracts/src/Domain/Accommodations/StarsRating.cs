/*
 * Two is 1 and later members count up, so Five is 4.
 */
namespace Selrerix.Hunt.Domain.Accommodations;

public enum StarsRating
{
    Two = 1,
    Three,
    Four,
    Five
}

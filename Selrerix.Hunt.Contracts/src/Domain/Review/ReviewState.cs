/*
 * Review states numbered implicitly by declaration order, from New at 0 to Rejected at 4.
 */
namespace Selrerix.Hunt.Domain.Review;

public enum ReviewState
{
    New,
    InProgress,
    Submitted,
    Approved,
    Rejected,
}

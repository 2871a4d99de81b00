namespace Selrerix.Hunt.Domain.Hunts;

/// <summary>
/// No numbers are set, so they follow the declaration order; inserting a member shifts the later
/// ones.
/// </summary>
public enum SortCategory
{
    Popular,
    Price,
    ClosestToMe,
    Date,
    ResponseTime
}

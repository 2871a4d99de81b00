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
    ResponseTime,

    // The names the app reads: the name orders are new, the others join the orders above.
    NameInAscendingOrder, NameInDescendingOrder,
    Relevance = Popular, BestMatch = Popular, Rating = Popular, CreationDate = Date, NewestFirst = Date,
    Distance = ClosestToMe, Closest = ClosestToMe
}

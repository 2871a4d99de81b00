/*
 * Offer kinds numbered 1 to 4; zero matches none.
 */
using Selrerix.EnumHelpers;

namespace Selrerix.Hunt.Domain.Marketing;

public enum SpecialOfferType
{
    [OldNames("Discount")] Discounted = 1,
    Package = 2,
    New = 3,
    Cancellation = 4
}

namespace Selrerix.Hunt.Domain.Marketing;

/// <summary>
/// Zero is not defined.
/// </summary>
public enum TourMarketingHighlight
{
    // Please make sure the output of AspMvcHelper.GetAvailableHunts is up-to-date
    LowestPrice = 1,
    BiggestDiscount = 2,
    PopularOutfitter = 3,
    HighRating = 4,
    HighInDemand = 5
}

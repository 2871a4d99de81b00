namespace Selrerix.Hunt.Domain.LandingPages;

/// <summary>
/// The code is used as the prefix of a landing page id, so values must stay stable; 21 to 25, 31
/// and 40 are unused.
/// </summary>
public enum LandingType
{
    // Please use this code as a landing page id prefix

    Promo = 1,
    HuntingMethod = 2,
    GameClassification = 3,
    Country = 4,
    AnimalType = 5,
    Outfitter = 6,
    WorldRegion = 7,

    CountryHuntingMethod = 8,
    CountryGameClassification = 9,
    CountryAnimalType = 10,
    CountrySpecialOffer = 11,
    AnimalTypeHuntingMethod = 12,

    AnimalTypeSpecialOffer = 13,
    HuntingMethodGameClassification = 14,
    HuntingMethodSpecialOffer = 15,
    GameClassificationSpecialOffer = 16,
    WorldRegionHuntingMethod = 17,

    WorldRegionGameClassification = 18,
    WorldRegionAnimalType = 19,
    WorldRegionSpecialOffer = 20,

    CountryRegion = 26,
    CountryRegionHuntingMethod = 27,
    CountryRegionGameClassification = 28,
    CountryRegionAnimalType = 29,
    CountryRegionSpecialOffer = 30,

    SpecialOffer = 32,
    Association = 33,

    GuidanceType = 34,
    CountryGuidanceType = 35,
    AnimalTypeGuidanceType = 36,
    HuntingMethodGuidanceType = 37,
    GameClassificationGuidanceType = 38,
    /// <summary>
    /// 40 stays reserved.
    /// </summary>
    WorldRegionGuidanceType = 39,
    // Please reserve IDs for CountryRegionGuidance type and all combinations without gaps (40 is not used)
    CountryRegionGuidanceType = 41
}

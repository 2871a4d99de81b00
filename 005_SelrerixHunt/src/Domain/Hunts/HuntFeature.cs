using System;

namespace Selrerix.Hunt.Domain.Hunts;

// Should be synced with HuntEntity.FeatureMask and huntingOffers index names!
[Flags]
public enum HuntFeature
{
    None = 0,
    PackageTour = 1 << 0,
    SelfGuided = 1 << 1,
    SemiGuided = 1 << 2,
    FamilyFriendly = 1 << 3,
    DisabledFriendly = 1 << 4,
    Fishing = 1 << 5,
    FencedArea = 1 << 6,
    GunRental = 1 << 7,
    Transfer = 1 << 8,

    /// <summary>
    /// Bits 9 to 17 repeat the game categories but with other values than GameClassification, so
    /// convert by name, not by number.
    /// </summary>
    PlainsGame = 1 << 9,
    BigFour = 1 << 10,
    DangerousGame = 1 << 11,
    SmallGame = 1 << 12,
    Predators = 1 << 13,
    WingShooting = 1 << 14,
    Waterfowl = 1 << 15,
    BigFive = 1 << 16,
    SheepAndGoat = 1 << 17,
    NoAccommodation = 1 << 18,
    Guided = 1 << 19,
    Boar = 1 << 20,
    FishingInBoat = 1 << 21,
    DeerAndMooseFamily = 1 << 22,
    PredatorAndSmallGames = 1 << 23
}

/*
 * Long-backed flags, one bit per hunt feature, from PackageTour at bit 0 to Horseback at bit 40. A
 * set of features packs into one long; for example, Fishing|Transfer = 32+256 = 288. From bit 24
 * the shifts use 1L, which bit 31 upward needs: int 1 << 31 is negative and would sign-extend, and
 * int 1 << 32 wraps to 1, clashing with PackageTour.
 */
using System;

namespace Selrerix.Hunt.Domain.Hunts;

// Should be synced with HuntEntity.FeatureMask and huntingOffers index names!
[Flags]
public enum HuntFeature : long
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
    PredatorAndSmallGames = 1 << 23,
    Hunting = 1L << 24,
    Sightseeing = 1L << 25,
    PracticalShooting = 1L << 26,
    FlyFishing = 1L << 27,
    TrapShooting = 1L << 28,
    SkeetShooting = 1L << 29,
    Archery = 1L << 30,
    Bonfire = 1L << 31,
    Coaching = 1L << 32,
    Bear = 1L << 33,
    Bird = 1L << 34,
    Moose = 1L << 35,
    Sable = 1L << 36,
    Wolf = 1L << 37,
    Snowmobile = 1L << 38,
    Hike = 1L << 39,
    Horseback = 1L << 40
}

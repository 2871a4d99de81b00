/*
 * Long-backed flags, one bit per hunting method. Bits 10 and 11 are unassigned, so Calling is 1 <<
 * 12 = 4096. Combine methods with |; for example, DrivenHunt|Stalking = 1+4 = 5.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Selrerix.EnumHelpers;

namespace Selrerix.Hunt.Domain.Hunts;

[Flags]
public enum HuntingMethods : long
{
    DrivenHunt = 1 << 0,
    HighSeat = 1 << 1,
    Stalking = 1 << 2,
    DrivenBirdHunt = 1 << 3,
    WalkUpWithDogs = 1 << 4,
    Baiting = 1 << 5,
    [Display(Name = "Hunting From a Blind")] HuntingFromABlind = 1 << 6,
    BowHunting = 1 << 7,
    [OldNames("CullManagementHunt")] ManagementHunt = 1 << 8,
    RifleHunting = 1 << 9,
    Calling = 1 << 12,
    Monteria = 1 << 13,
    ShotgunHunting = 1 << 14,
    Muzzleloader = 1 << 15,
    MeatHunt = 1 << 16,
    MountainHunting = 1 << 17,
    Rattling = 1 << 18,
    HorsebackHunting = 1 << 19,
    CrossbowHunting = 1 << 20
}

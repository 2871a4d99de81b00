/*
 * Long-backed flags with one bit per classification and None as zero. Combine them with |; for
 * example, BigFive|DangerousGame = 4+8 = 12. SheepGoat displays as Sheep & Goat.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Domain.AnimalTypes;

[Flags]
public enum GameClassification : long
{
    None = 0,
    PlainsGame = 1,
    BigFour = 2,
    BigFive = 4,
    DangerousGame = 8,
    SmallGame = 16,
    BigGame = 32,
    Predators = 64,
    WingShooting = 128,
    Waterfowl = 256,
    [Display(Name = "Sheep & Goat")] SheepGoat = 512,
    Boar = 1024,
    FishingInBoat = 2048,
    DeerAndMooseFamily = 4096
}

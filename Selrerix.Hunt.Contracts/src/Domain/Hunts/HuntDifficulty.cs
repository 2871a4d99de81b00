/*
 * Bits do not follow Order: Easy is 8 but ranks first, and Regular (1) displays as Moderate.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Domain.Hunts;

[Flags]
public enum HuntDifficulty
{
    [Order(1)] Easy = 1 << 3,
    [Display(Name = "Moderate")] [Order(2)] Regular = 1 << 0,
    [Order(3)] Difficult = 1 << 1,
    [Order(4)] Extreme = 1 << 2
}

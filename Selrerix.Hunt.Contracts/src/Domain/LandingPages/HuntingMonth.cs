/*
 * One bit per month; Nov|Dec|Jan = 1024+2048+1 = 3073 spans the year end.
 */
using System;

namespace Selrerix.Hunt.Domain.LandingPages;

[Flags]
public enum HuntingMonth
{
    None = 0,
    Jan = 1 << 0,
    Feb = 1 << 1,
    Mar = 1 << 2,
    Apr = 1 << 3,
    May = 1 << 4,
    Jun = 1 << 5,
    Jul = 1 << 6,
    Aug = 1 << 7,
    Sep = 1 << 8,
    Oct = 1 << 9,
    Nov = 1 << 10,
    Dec = 1 << 11
}

/*
 * A flags enum of world regions, each with a two-letter display code, whose values combine
 * bitwise, so Europe | Asia gives 0xA.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Domain;

/// <summary>
/// Codes of the World Wide Regions
/// </summary>
[Flags]
public enum WorldRegionCode : long
{
    [Display(Name = "AF")]
    Africa = 0x1,

    [Display(Name = "EU")]
    Europe = 0x2,

    [Display(Name = "AS")]
    Asia = 0x8,

    [Display(Name = "SA")]
    SouthAmerica = 0x10,

    [Display(Name = "NA")]
    NorthAmerica = 0x20,

    [Display(Name = "OC")]
    Oceania = 0x40
}

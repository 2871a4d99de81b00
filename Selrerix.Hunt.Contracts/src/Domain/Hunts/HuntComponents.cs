/*
 * Long-backed flags, one bit per hunt section; for example, MainDetails|Terms = 1+16 = 17. Images
 * displays as Photos and Animals as Species.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Selrerix.Serialization;

namespace Selrerix.Hunt.Domain.Hunts;

[Flags]
[EnumSerializationOptions(UseStrings = false)]
public enum HuntComponents : long
{
    [Display(Name = "Main details")]
    MainDetails = 1 << 0,

    [Display(Name = "Hunting")] Hunting = 1 << 1,
    [Display(Name = "Photos")] Images = 1 << 2,
    [Display(Name = "Species")] Animals = 1 << 3,

    [Display(Name = "Pricing and terms")]
    Terms = 1 << 4
}

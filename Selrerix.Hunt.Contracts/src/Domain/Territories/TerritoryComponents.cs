/*
 * Flags over long for the components of a territory, one bit each from MainDetails at 1 to
 * Accommodations at 32, each with a Display label.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Selrerix.Serialization;

namespace Selrerix.Hunt.Domain.Territories
{
    [Flags]
    [EnumSerializationOptions(UseStrings = false)]
    public enum TerritoryComponents : long
    {
        /// <summary>
        /// Components combine with bitwise OR; for example, MainDetails | Location | Images is 1 |
        /// 2 | 4 = 7.
        /// </summary>
        [Display(Name = "Main details")]
        MainDetails = 1L << 0,

        [Display(Name = "Location")]
        Location = 1L << 1,

        [Display(Name = "Photos")]
        Images = 1L << 2,

        [Display(Name = "Entertainment services")]
        Entertainments = 1L << 3,

        [Display(Name = "Species")]
        Animals = 1L << 4,

        [Display(Name = "Accommodations")]
        Accommodations = 1L << 5,
    }
}

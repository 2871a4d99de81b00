/*
 * A bit-flag set of review quality tags, one bit each, stored in a long.
 */
using System;
using System.ComponentModel.DataAnnotations;


namespace Selrerix.Hunt.Domain.Review
{
    [Flags]
    public enum QualityTags : long
    {
        /// <summary>
        /// Order values rank the tags differently from their bits: GoodValueForMoney is bit 4 (16)
        /// yet has Order 2, between HighQuality and Useful.
        /// </summary>
        [Order(0)]
        Reliable = 1L,

        [Order(1)]
        HighQuality = 1L << 1,

        [Order(3)]
        Useful = 1L << 2,

        [Order(4)]
        Unique = 1L << 3,

        [Order(2)]
        GoodValueForMoney = 1L << 4,

        [Order(8)]
        Overpriced = 1L << 5,

        [Order(5)]
        Impractical = 1L << 6,

        [Order(6)]
        Ineffective = 1L << 7,

        [Order(7)]
        PoorQuality = 1L << 8,

        [Order(9)]
        Unreliable = 1L << 9,
    }
}

/*
 * Value-for-money grades from Excellent at 1 to Poor at 5, so lower numbers are better.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Domain.Review
{
    public enum ValueForMoney
    {
        Excellent = 1,

        AboveAverage = 2,

        Average = 3,

        BelowAverage = 4,

        Poor = 5,
    }
}

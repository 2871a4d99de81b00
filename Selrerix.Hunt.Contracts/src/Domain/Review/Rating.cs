/*
 * A five-step rating from Bad at 1 to Excellent at 5, so higher numbers are better.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Domain.Review
{
    public enum Rating
    {
        Bad = 1,

        BelowAverage = 2,

        Average = 3,

        Good = 4,

        Excellent = 5,
    }
}

/*
 * Return likelihood numbered 1 to 5 with ExtremelyLikely at 1, the reverse of Likelihood's order
 * for the same names.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Domain.Review
{
    public enum ReturnProbability
    {
        ExtremelyLikely = 1,

        VeryLikely = 2,

        SomewhatLikely = 3,

        NotSoLikely = 4,

        NotAtAllLikely = 5,
    }
}

/*
 * A five-point likelihood scale numbered 1 to 5 from NotAtAllLikely upward; 0, the enum default,
 * names no member.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Domain.Review
{
    public enum Likelihood
    {
        NotAtAllLikely = 1,

        NotSoLikely = 2,

        SomewhatLikely = 3,

        VeryLikely = 4,

        ExtremelyLikely = 5,
    }
}

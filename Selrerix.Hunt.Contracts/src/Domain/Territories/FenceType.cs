/*
 * Fence flags, one bit each, with Display labels: Fenced 1, PartlyFenced 2, NotFenced 4. No member
 * is 0.
 */
using System;
using System.ComponentModel.DataAnnotations;


namespace Selrerix.Hunt.Domain.Territories
{
    [Flags]
    public enum FenceType
    {
        [Display(Name = "Fenced")]
        Fenced = 1,

        [Display(Name = "Partly fenced")]
        PartlyFenced = 1 << 1,

        [Display(Name = "Not fenced")]
        NotFenced = 1 << 2,
    }
}

/*
 * Flags with no zero member; for example, Guided|SelfGuided = 5, and 0 means none is set.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Domain.Hunts;

[Flags]
public enum GuidanceType
{
    Guided = 0b0001,
    [Display(Name = "Semi-guided")]
    SemiGuided = 0b0010,
    [Display(Name = "Self-guided")]
    SelfGuided = 0b0100
}

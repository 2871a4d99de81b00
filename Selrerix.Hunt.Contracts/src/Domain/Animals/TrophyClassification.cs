using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Domain.Animals;

/// <summary>
///     All existing trophy classifications
/// </summary>
public enum TrophyClassification
{
    /// <summary>
    /// Number 3 is not used; do not fill it in without checking stored data.
    /// </summary>
    Regular = 1,
    [Display(Name = "Weight/Size")]
    WeightSize = 2,
    Medals = 4,
    Classes = 5
}

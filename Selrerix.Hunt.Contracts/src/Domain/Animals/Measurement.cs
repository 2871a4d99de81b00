/*
 * Units numbered 1 to 11, each with a short Display label such as cm or lb. Meters shows as m, and
 * Years and Points count as units here too.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Domain.Animals;

public enum Measurement
{
    [Display(Name = "cm")] Cm = 1,
    [Display(Name = "kg")] Kg = 2,
    [Display(Name = "in")] In = 3,
    [Display(Name = "lb")] Lb = 4,
    [Display(Name = "g")] G = 5,
    [Display(Name = "ft")] Ft = 6,
    [Display(Name = "cic")] Cic = 7,
    [Display(Name = "sci")] Sci = 8,
    [Display(Name = "years")] Years = 9,
    [Display(Name = "points")] Points = 10,
    [Display(Name = "m")] Meters = 11
}

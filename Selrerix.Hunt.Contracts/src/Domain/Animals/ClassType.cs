/*
 * Classes 1 to 5 whose numeric value equals the class number, each displayed as Class followed by
 * it.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Domain.Animals;

public enum ClassType
{
    [Display(Name = "Class 1")] Class1 = 1,
    [Display(Name = "Class 2")] Class2 = 2,
    [Display(Name = "Class 3")] Class3 = 3,
    [Display(Name = "Class 4")] Class4 = 4,
    [Display(Name = "Class 5")] Class5 = 5
}

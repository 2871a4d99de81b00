/*
 * Accommodation kinds numbered 1 to 6, each with a Display name such as Hunting lodge; default
 * value 0 matches none.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Domain.Accommodations;

public enum AccommodationType
{
    [Display(Name = "Hunting lodge")] HuntingLodge = 1,
    [Display(Name = "Camp")] Camp = 2,
    [Display(Name = "Hotel")] Hotel = 3,
    [Display(Name = "Hunting castle")] HuntingCastle = 4,
    [Display(Name = "Hunting hut")] HuntingHut = 5,
    [Display(Name = "Yacht")] Yacht = 6
}

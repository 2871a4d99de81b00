/*
 * Units for distances, each with a short display abbreviation.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.GeoIP;

public enum DistanceUnits
{
    [Display(Name = "mi")]
    Miles = 0,

    [Display(Name = "km")]
    Kilometers = 1,

    [Display(Name = "nmi")]
    NauticalMiles = 2
}

/*
 * Plain property bag describing one accommodation for the API. It has no logic, and its lists and
 * strings stay null unless set.
 */
using Selrerix.Hunt.Domain.Accommodations;

namespace Selrerix.Hunt.Api.Models.Hunts;

public class AccommodationDetails
{
    public int Id { get; set; }
    public string Name { get; set; }
    public AccommodationType Type { get; set; }
    public IList<string> Facilities { get; set; }
    /// <summary>
    /// Plain text here, whereas the command contracts type hotel ratings as the StarsRating enum.
    /// </summary>
    public string HotelRating { get; set; }
    public string Description { get; set; }
    public bool NotOnTerritory { get; set; }
    public string DistanceFromTerritory { get; set; }
    public IList<string> Images { get; set; }
    public decimal HunterRate { get; set; }
    public decimal GuestRate { get; set; }
}

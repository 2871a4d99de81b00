/*
 * Pairs a loaded HuntDetails with the search filter it is shown under. Also defines HuntMapMarker,
 * a compact record holding location, fence, species, tour count, lowest price and staff rating for
 * a map pin.
 */
using Selrerix.Hunt.Domain.Territories;

namespace Selrerix.Hunt.Api.Models.Hunts;

public class HuntDetailsRequest
{
    /// <summary>
    /// With private setters, only the constructor assigns these two values, and it accepts nulls
    /// without checking.
    /// </summary>
    public HuntDetails HuntDetails { get; private set; }

    public HuntSearchFilter Filter { get; private set; }


    public HuntDetailsRequest(HuntDetails huntDetails, HuntSearchFilter filter)
    {
        HuntDetails = huntDetails;
        Filter = filter;
    }

}

public class HuntMapMarker
{
    public int Id { get; set; }

    public string Size { get; set; }
    public FenceType FenceType { get; set; }
    public string FenceArea { get; set; }
    public IList<string> Species { get; set; }
    public string ImageUrl { get; set; }

    public decimal Latitude { get; set; }
    public decimal Longitude { get; set; }

    public int ToursCount { get; set; }
    public decimal MinPrice { get; set; }

    public string StaffMember { get; set; }
    public string PhotoUrl { get; set; }
    public double Rating { get; set; }
    public int ReviewsCount { get; set; }
}

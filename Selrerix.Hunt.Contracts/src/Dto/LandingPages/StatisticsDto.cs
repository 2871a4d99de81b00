/*
 * Landing statistics where every field is nullable, so a missing count or price stays distinct
 * from zero; DistanceUnits comes from Selrerix.GeoIP.
 */
using Selrerix.GeoIP;

namespace Selrerix.Hunt.Dto.LandingPages;

public class StatisticsDto
{
    public Currency? Currency { get; set; }
    
    public int? HuntsCount { get; set; }
    
    public decimal? MinPrice { get; set; }
    
    public int? OutfittersCount { get; set; }
    
    public int? CountriesCount { get; set; }
    
    public int? AnimalsCount { get; set; }

    public DistanceUnits? DistanceUnits { get; set; }
    
    public decimal? NearestHuntDistance { get; set; }
    
    public int? TerritoriesCount { get; set; }
}

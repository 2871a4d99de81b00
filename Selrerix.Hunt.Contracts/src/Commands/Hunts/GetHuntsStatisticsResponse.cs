/*
 * Four integer counts returned together. AfricanOutfittersCount is reported separately from
 * OutfittersCount.
 */
namespace Selrerix.Hunt.Commands.Hunts
{
    public class GetHuntsStatisticsResponse : ISelrerixResponse
    {
        public int HuntsCount { get; set; }
        public int OutfittersCount { get; set; }
        public int AfricanOutfittersCount { get; set; }
        public int CountriesCount { get; set; }
    }
}

/*
 * Seven groups of search filter options, from foreign languages to entertainment.
 */
namespace Selrerix.Hunt.Models
{
    public enum SearchFilterGroupType
    {
        ForeignLanguages,
        GameClassification,
        TourType,
        GuidanceType,
        TourDifficulty,
        FenceType,
        Entertainment
    }
}

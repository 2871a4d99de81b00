/*
 * Aggregates an outfitter's reviews: an overall rating, a total count split into negative,
 * satisfactory and positive counts, and per-category scores held as doubles, whereas ReviewDto
 * carries nullable Rating values.
 */
namespace Selrerix.Hunt.Dto.Outfitters
{
    public class OutfitterRatingDto
    {
        public double TotalRating { get; set; }
        public int TotalReviewsCount { get; set; }
        public int NegativeReviewsCount { get; set; }
        public int SatisfactoryReviewsCount { get; set; }
        public int PositiveReviewsCount { get; set; }
        public double HuntingExperience { get; set; }
        public double AccommodationAndHospitality { get; set; }
        public double Staff { get; set; }
        public double Game { get; set; }
        public double ValueForMoney { get; set; }
    }
}

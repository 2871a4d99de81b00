/*
 * A hunter review: id, rating value and comment text.
 */
using Selrerix.Hunt.Domain.Review;

namespace Selrerix.Hunt.Dto.HunterReviews
{
    public class HunterReviewDto
    {
        public int Id { get; set; }

        public Rating Rating { get; set; }

        public string Comment { get; set; }
    }
}

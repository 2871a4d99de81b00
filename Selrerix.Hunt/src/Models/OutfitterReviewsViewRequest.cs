/*
 * Navigation parameters holding an outfitter id and its review count.
 */
namespace Selrerix.Hunt.Models
{
	public class OutfitterReviewsViewRequest
	{
		public int OutfitterId { get; set; }

		public int ReviewsCount { get; set; }
	}
}

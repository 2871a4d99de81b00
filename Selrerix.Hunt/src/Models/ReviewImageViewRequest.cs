/*
 * Request to show a review image; each constructor sets exactly one of HuntReview or
 * OutfitterReview, leaving the other null, plus the image URL.
 */
using Selrerix.Hunt.Api.Models.Reviews;
using Selrerix.Hunt.Dto.Reviews;

namespace Selrerix.Hunt.Models
{
	public class ReviewImageViewRequest
	{
		public ReviewImageViewRequest(Review huntReview, string imageUrl)
		{
			HuntReview = huntReview;
			ImageUrl = imageUrl;
		}

		public ReviewImageViewRequest(ReviewDto outfitterReview, string imageUrl)
		{
			OutfitterReview = outfitterReview;
			ImageUrl = imageUrl;
		}

		public Review HuntReview { get; }

		public ReviewDto OutfitterReview { get; }

		public string ImageUrl { get; }
	}
}

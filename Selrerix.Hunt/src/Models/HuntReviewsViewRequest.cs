/*
 * Navigation parameter carrying the hunt details whose reviews are shown.
 */
using Selrerix.Hunt.Api.Models.Hunts;

namespace Selrerix.Hunt.Models
{
    public class HuntReviewsViewRequest
    {
		public HuntReviewsViewRequest()
		{
		}
        public HuntReviewsViewRequest(HuntDetails huntDetails)
        {
            HuntDetails = huntDetails;
        }
        public HuntDetails HuntDetails { get; set; }
    }
}

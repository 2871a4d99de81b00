/*
 * Response carrying a mobile app review's request date and its MobileAppReviewDecision.
 */
using Selrerix.Hunt.Domain.MobileApp;

namespace Selrerix.Hunt.Api.Models.MobileApp
{
    public class GetMobileAppReviewResponse
    {
        public DateTime RequestDate { get; set; }
        public MobileAppReviewDecision Decision { get; set; }
    }
}

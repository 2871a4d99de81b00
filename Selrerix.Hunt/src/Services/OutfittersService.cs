/*
 * Wraps the outfitter calls to the remote API. Each public method packs its arguments into a
 * request object, awaits the matching IWebApiService call and returns the response unchanged. The
 * injected web API service is the only state. No method caches, validates or calls another, so
 * callers may use them in any order.
 */
using System.Threading.Tasks;
using Selrerix.Hunt.Commands.Outfitters;
using Selrerix.Hunt.Commands.Outfitters.Outfitter;
using Selrerix.Hunt.Commands.Reviews;
using Selrerix.Hunt.Infrastructure;

namespace Selrerix.Hunt.Services
{
    public class OutfittersService : IOutfittersService
    {
        private readonly IWebApiService _webApiService;

        public OutfittersService(IWebApiService webApiService)
        {
            _webApiService = webApiService;
        }

        /// <summary>
        /// The outfitter id goes to the API call as its own argument, and the request object
        /// carries only the currency.
        /// </summary>
        public async Task<GetOutfitterResponse> GetOutfitterDetails(int outfitterId, Currency currency)
        {
            var request = new GetOutfitterRequest()
            {
                Currency = currency
            };

            var outfitter = await _webApiService.GetOutfitter(outfitterId, request);
            return outfitter;
        }

        /// <summary>
        /// The rating request is built with no properties set, so the outfitter id is the only
        /// input that changes between calls.
        /// </summary>
        public async Task<GetOutfitterRatingResponse> GetOutfitterRatings(int outfitterId)
        {
            var request = new GetOutfitterRatingRequest();
            var rating = await _webApiService.GetOutfitterRating(outfitterId, request);
            return rating;
        }

        /// <summary>
        /// A null filter, order or desc is passed on as null rather than given a default here.
        /// pageIndex and pageSize are forwarded without range checks.
        /// </summary>
        public async Task<GetReviewsResponse> GetOutfitterReviews(
            int outfitterId,
            int pageIndex,
            int pageSize,
            GetReviewsRequest.FilterCategory? filter = null,
            GetReviewsRequest.OrderCategory? order = null,
            bool? desc = null)
        {
            var request = new GetReviewsRequest()
            {
                OutfitterId = outfitterId,
                PageIndex = pageIndex,
                PageSize = pageSize,
                Filter = filter,
                Order = order,
                Desc = desc
            };

            var reviews = await _webApiService.GetReviews(request);
            return reviews;
        }

        /// <summary>
        /// This call is keyed by booking id alone, with no outfitter id, unlike the other methods
        /// in this class.
        /// </summary>
        public async Task<GetOutstandingBalanceResponse> GetOutfitterOutstandingBalance(string bookingId)
        {
            var request = new GetOutstandingBalanceRequest()
            {
                BookingId = bookingId,
            };
            var response = await _webApiService.GetOutfitterOutstandingBalance(request);
            return response;
        }
    }
}

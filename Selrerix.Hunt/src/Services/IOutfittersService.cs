/*
 * Outfitter contract: details in a currency, ratings, paged reviews and the outstanding balance
 * for a booking.
 */
using Selrerix.Hunt.Commands.Outfitters;
using Selrerix.Hunt.Commands.Outfitters.Outfitter;
using Selrerix.Hunt.Commands.Reviews;
using System.Threading.Tasks;

namespace Selrerix.Hunt.Services;

public interface IOutfittersService
{
    Task<GetOutfitterResponse> GetOutfitterDetails(int outfitterId, Currency currency);

    Task<GetOutfitterRatingResponse> GetOutfitterRatings(int outfitterId);

    /// <summary>
    /// filter, order and desc are optional and default to null.
    /// </summary>
    Task<GetReviewsResponse> GetOutfitterReviews(int outfitterId, int pageIndex, int pageSize,
        GetReviewsRequest.FilterCategory? filter = null, GetReviewsRequest.OrderCategory? order = null, bool? desc = null);

    Task<GetOutstandingBalanceResponse> GetOutfitterOutstandingBalance(string bookingId);
}

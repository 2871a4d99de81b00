/*
 * Hunts contract: paged search by offset and count, map search, details, photos and reviews, two
 * pricing calls, favorites and testimonials. Delayed variants take a millisecondsDelay that
 * defaults to 500.
 */
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Api.Models.Reviews;
using Selrerix.Hunt.Commands.Hunts;
using Selrerix.Hunt.Commands.Reviews;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Dto.Bookings;
using Selrerix.Mobile.Services;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Selrerix.Hunt.Services;

public interface IHuntsService
{
    Task<HuntsListPage> Search(HuntSearchFilter filter, int offset, int count, SortCategory sort);

    /// <summary>
    /// filter defaults to null.
    /// </summary>
    Task<IList<HuntMapMarker>> SearchOnMap(HuntSearchFilter filter = null);
    
    /// <summary>
    /// Has no offset, unlike Search; only count and sort are passed.
    /// </summary>
    Task<HuntsListPage> DelayedSearch(HuntSearchFilter filter, int count, SortCategory sort, int millisecondsDelay = 500);

    Task<IList<HuntMapMarker>> DelayedSearchOnMap(HuntSearchFilter filter, int millisecondsDelay = 500);

    Task<HuntDetails> GetDetails(int huntId, HuntSearchFilter filter);

    Task<IList<string>> GetHuntPhotos(int huntId);

    Task<IList<Review>> GetHuntReviews(int huntId);
        
    /// <summary>
    /// GetPrice maps BookingParameters to HuntPrice, while GetHuntPrice maps a
    /// NewBookingParametersDto to a CalculateHuntPriceResponse.
    /// </summary>
    Task<HuntPrice> GetPrice(BookingParameters bookingParameters);

    Task<CalculateHuntPriceResponse> GetHuntPrice(NewBookingParametersDto bookingParameters);

    Task<HuntPrice> DelayedGetPrice(BookingParameters bookingParameters, int millisecondsDelay = 500);

    Task<IList<HuntSearchResult>> GetAndSyncFavoriteHunts();

    Task<bool> GetHuntIsFavorite(int huntId);

    Task AddHuntToFavorites(int huntId);

    /// <summary>
    /// Removes several ids in one call, while AddHuntToFavorites adds one.
    /// </summary>
    Task RemoveHuntsFromFavorites(int[] huntIds);

    Task<GetTestimonialsResponse> GetTestimonials();
}

namespace Selrerix.Hunt.Api.Models.FavoriteTours;

/// <summary>
/// Запрос на удаление тура из избранного.
/// </summary>
public class DeleteTourFromFavoritesRequest
{
    /// <summary>
    /// Several tours can be removed from favourites in one request.
    /// </summary>
    public int[] TourIds { get; set; }
}

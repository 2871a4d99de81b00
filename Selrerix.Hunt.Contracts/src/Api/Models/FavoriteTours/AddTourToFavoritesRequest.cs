namespace Selrerix.Hunt.Api.Models.FavoriteTours;

/// <summary>
/// Запрос на добавление тура в избранные.
/// </summary>
public class AddTourToFavoritesRequest
{
    /// <summary>
    /// Ид тура.
    /// </summary>
    public int TourId { get; set; }
}

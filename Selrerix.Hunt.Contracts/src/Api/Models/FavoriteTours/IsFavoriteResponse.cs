namespace Selrerix.Hunt.Api.Models.FavoriteTours;

/// <summary>
/// Ответ на запрос о том, является ли охота избранной у охотника.
/// </summary>
public class IsFavoriteResponse
{
    /// <summary>
    /// Находится ли охота в избранном у охотника
    /// </summary>
    public bool IsFavorite { get; set; }
}

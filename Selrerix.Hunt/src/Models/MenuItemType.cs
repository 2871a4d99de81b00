/*
 * Six menu item kinds, from favorite hunts to developer.
 */
namespace Selrerix.Hunt.Models
{
    public enum MenuItemType
    {
        FavoriteHunts,
        Coupons,
        Subscriptions,
        Finance,
        Settings,
        Developer,
    }
}

/*
 * Three levels for a menu item count: info, notification, warning.
 */
namespace Selrerix.Hunt.Models
{
    public enum MenuItemsCountType
    {
        Info,
        Notification,
        Warning
    }
}

/*
 * Chooses the badge drawable for a menu item's count type: red for warnings, gold for
 * notifications, and white for any other value, including members added later.
 */
using Selrerix.Hunt.Models;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Selrerix.Hunt.Droid.Converters
{
    public class MenuBadgeBackgroundConverter : MvxValueConverter<MenuItemsCountType, int>
    {
        protected override int Convert(MenuItemsCountType value, Type targetType, object parameter, CultureInfo culture)
        {
            return value switch
            {
                MenuItemsCountType.Warning => Resource.Drawable.RedBadge,
                MenuItemsCountType.Notification => Resource.Drawable.GoldBadge,
                _ => Resource.Drawable.WhiteBadge,
            };
        }
    }
}

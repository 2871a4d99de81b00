/*
 * Picks the menu badge's text color from the badge count type and resolves it from the app's color
 * resources through the application context.
 */
using Android.App;
using Android.Graphics;
using AndroidX.Core.Content;
using Selrerix.Hunt.Models;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Selrerix.Hunt.Droid.Converters
{
    /// <summary>
    /// Gold text only for alerts; all other types, exclamation included, get white text.
    /// </summary>
    public class MenuBadgeTextColorConverter : MvxValueConverter<MenuItemsCountType, Color>
    {
        protected override Color Convert(MenuItemsCountType value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == MenuItemsCountType.Notification)
            {
                // ContextCompat.GetColor returns a packed ARGB int, which is wrapped in an Android
                // Color for the binding.
                return new Color(ContextCompat.GetColor(Application.Context, Resource.Color.gold));
            }
            else
            {
                // Warning and any enum member added later land here, so they get white text
                // without a code change.
                return new Color(ContextCompat.GetColor(Application.Context, Resource.Color.white));
            }
        }
    }
}

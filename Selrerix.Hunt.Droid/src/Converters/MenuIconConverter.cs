/*
 * Maps a menu icon name to its drawable resource id, where each recognized string equals the
 * drawable's own name.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Selrerix.Hunt.Droid.Converters
{
    public class MenuIconConverter : MvxValueConverter<string, int>
    {
        /// <summary>
        /// Matching is exact and case-sensitive. Null or any unlisted name returns -1, which names
        /// no drawable.
        /// </summary>
        protected override int Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            return value switch
            {
                "MenuCouponIcon" => Resource.Drawable.MenuCouponIcon,
                "MenuSubscriptionIcon" => Resource.Drawable.MenuSubscriptionIcon,
                "MenuFavoriteIcon" => Resource.Drawable.MenuFavoriteIcon,
                "MenuSettingsIcon" => Resource.Drawable.MenuSettingsIcon,
                "MenuWalletIcon" => Resource.Drawable.MenuWalletIcon,
                _ => -1
            };
        }
    }
}

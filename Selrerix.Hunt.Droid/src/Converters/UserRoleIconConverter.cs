/*
 * Picks a role icon drawable id: hunters get the app icon, outfitters get the globe icon, and any
 * other role returns -1 instead of a drawable id.
 */
using System.Globalization;
using Selrerix.Hunt.Models;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters
{
    public class UserRoleIconConverter : MvxValueConverter<UserRole, int>
    {
        protected override int Convert(UserRole value, System.Type targetType, object parameter, CultureInfo culture)
        {
            return value switch
            {
                UserRole.Hunter => Resource.Drawable.icon,
                UserRole.Outfitter => Resource.Drawable.ic_globe,
                _ => -1
            };
        }
    }
}

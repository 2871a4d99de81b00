/*
 * Titles the registration screen by role; any role other than hunter, not only outfitter, gets the
 * "Outfitter registration" title.
 */
using System.Globalization;
using Selrerix.Hunt.Models;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters
{
    public class UserRoleTitleTextConverter : MvxValueConverter<UserRole, string>
    {
        protected override string Convert(UserRole value, System.Type targetType, object parameter, CultureInfo culture)
        {
            return value == UserRole.Hunter
                ? "Hunter registration"
                : "Outfitter registration";
        }
    }
}

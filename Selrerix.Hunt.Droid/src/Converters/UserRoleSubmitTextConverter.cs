/*
 * Labels the registration submit button: hunters see "Register", while every other role, not only
 * outfitters, sees "Send request".
 */
using System.Globalization;
using Selrerix.Hunt.Models;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters
{
    public class UserRoleSubmitTextConverter : MvxValueConverter<UserRole, string>
    {
        protected override string Convert(UserRole value, System.Type targetType, object parameter, CultureInfo culture)
        {
            return value == UserRole.Hunter
                ? "Register"
                : "Send request";
        }
    }
}

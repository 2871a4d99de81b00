/*
 * Shows the user name, or the word "Login" when it is null; an empty name is passed through
 * unchanged.
 */
using System.Globalization;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters
{
    public class UserNameToolbarConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, System.Type targetType, object parameter, CultureInfo culture)
        {
            return value ?? "Login";
        }
    }
}

/*
 * Maps an icon name to a drawable id; the match is exact and case-sensitive, so only the two
 * listed names give a drawable, and any other text, including null, returns -1.
 */
using System.Globalization;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters
{
    public class SuccessIconConverter : MvxValueConverter<string, int>
    {
        protected override int Convert(string value, System.Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case "SuccessIcon":
                    return Resource.Drawable.successIcon;
                case "SuccessBookingIcon":
                    return Resource.Drawable.successBookingIcon;
                default:
                    return -1;
            }
        }
    }
}

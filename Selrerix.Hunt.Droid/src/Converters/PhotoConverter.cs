/*
 * Returns the photo path unchanged, or the bundled image name bg_territory.png when the path is
 * null or empty.
 */
using System.Globalization;
using Android.App;
using Android.Graphics;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters
{
    public class PhotoConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, System.Type targetType, object parameter, CultureInfo culture)
        {
            if (string.IsNullOrEmpty(value))
            {
                return "bg_territory.png";
            }
            return value;
        }
    }
}

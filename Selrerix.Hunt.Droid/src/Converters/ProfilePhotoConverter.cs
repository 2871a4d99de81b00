/*
 * Returns the photo value as is, or for null or empty input the ic_profile_toolbar drawable id
 * written as a number string.
 */
using System.Globalization;
using Android.App;
using Android.Graphics;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters
{
    public class ProfilePhotoConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, System.Type targetType, object parameter, CultureInfo culture)
        {
            if (string.IsNullOrEmpty(value))
            {
                return Resource.Drawable.ic_profile_toolbar.ToString();
            }
            return value;
        }
    }
}

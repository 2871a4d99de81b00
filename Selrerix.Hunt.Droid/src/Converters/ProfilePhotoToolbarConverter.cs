/*
 * Returns the photo value as is, or for null or empty input the ic_forum_toolbar drawable id
 * written as a number string, the same fallback scheme as the profile photo converter.
 */
using System.Globalization;
using Android.App;
using Android.Graphics;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters
{
    public class ProfilePhotoToolbarConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, System.Type targetType, object parameter, CultureInfo culture)
        {
            if (string.IsNullOrEmpty(value))
            {
                return Resource.Drawable.ic_forum_toolbar.ToString();
            }
            return value;
        }
    }
}

/*
 * Shows the green selected circle for true and the grey one for false, so a drawable id is always
 * returned and never -1.
 */
using System.Globalization;
using Android.App;
using Android.Graphics;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters
{
    public class VoucherIconConverter : MvxValueConverter<bool, int>
    {
        protected override int Convert(bool value, System.Type targetType, object parameter, CultureInfo culture)
        {
            return value ? Resource.Drawable.ic_green_selected_circle : Resource.Drawable.ic_grey_selected_circle;
        }
    }
}

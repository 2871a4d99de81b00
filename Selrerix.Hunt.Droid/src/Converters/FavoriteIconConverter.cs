/*
 * Shows a yellow star drawable for true and a gray star for false.
 */
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters;

public class FavoriteIconConverter : MvxValueConverter<bool, int>
{
    protected override int Convert(bool value, Type targetType, object parameter, CultureInfo culture)
    {
        return value ? Resource.Drawable.ic_star_yellow : Resource.Drawable.ic_star_gray;
    }
}

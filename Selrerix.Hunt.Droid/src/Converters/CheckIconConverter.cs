/*
 * Picks the checked drawable resource for true and the unchecked one for false.
 */
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters;

public class CheckIconConverter : MvxValueConverter<bool, int>
{
    protected override int Convert(bool value, Type targetType, object parameter, CultureInfo culture)
    {
        return value ? Resource.Drawable.ic_checked : Resource.Drawable.ic_unchecked;
    }
}

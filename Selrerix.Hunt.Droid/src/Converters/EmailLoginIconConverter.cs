/*
 * Picks the email-sent drawable for true and the green envelope drawable for false.
 */
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters;

public class EmailLoginIconConverter : MvxValueConverter<bool, int>
{
    protected override int Convert(bool value, Type targetType, object parameter, CultureInfo culture)
    {
        return value ? Resource.Drawable.ic_email_sent : Resource.Drawable.ic_envelope_green;
    }
}

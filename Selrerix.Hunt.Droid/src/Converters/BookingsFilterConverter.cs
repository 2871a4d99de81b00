/*
 * Binds a BookingsFilter value to the display name that the EnumHelpers extension gives it, one
 * way only.
 */
using Selrerix.EnumHelpers;
using Selrerix.Hunt.Models;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters;

public class BookingsFilterConverter : MvxValueConverter<BookingsFilter, string>
{
    protected override string Convert(BookingsFilter value, Type targetType, object parameter, CultureInfo culture)
    {
        return value.DisplayName();
    }
}

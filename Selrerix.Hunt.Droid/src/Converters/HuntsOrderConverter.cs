/*
 * Shows a sort category as readable text through Humanizer. Humanizer uses a Description attribute
 * when the member has one, and otherwise splits the member name into words.
 */
using Selrerix.Hunt.Domain.Hunts;
using Humanizer;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Selrerix.Hunt.Droid.Converters
{
    public class HuntsOrderConverter : MvxValueConverter<SortCategory, string>
    {
        protected override string Convert(SortCategory value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.Humanize();
        }
    }
}

/*
 * Shows the accommodation's name, or the fixed text "No accommodation provided" when no view model
 * is bound.
 */
using Selrerix.Hunt.ViewModels.SharedViewModels;
using MvvmCross.Converters;
using System.Runtime;

namespace Selrerix.Hunt.Droid.Converters;

public class HuntAccommodationNameConverter : MvxValueConverter<AccomodationViewModel, string>
{
    protected override string Convert(AccomodationViewModel value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is null)
        {
            return "No accommodation provided";
        }

        return value.Name;
    }
}

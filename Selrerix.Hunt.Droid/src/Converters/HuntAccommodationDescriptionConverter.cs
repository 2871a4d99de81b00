/*
 * Builds a multi-line accommodation description. The free-text description comes first if present.
 * A "Not on territory" line follows when the place is off the territory, with the distance after a
 * comma when known. A null view model gives an empty string.
 */
using Selrerix.Hunt.Models;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using MvvmCross.Converters;
using System.Text;

namespace Selrerix.Hunt.Droid.Converters;

public class HuntAccommodationDescriptionConverter : MvxValueConverter<AccomodationViewModel, string>
{
    protected override string Convert(AccomodationViewModel value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is null)
        {
            return string.Empty;
        }

        var descriptionBuilder = new StringBuilder();
        var firstLineAdded = false;

        if (!string.IsNullOrWhiteSpace(value.Description))
        {
            descriptionBuilder.Append(value.Description);

            firstLineAdded = true;
        }

        if (value.NotOnTerritory)
        {
            // The newline goes in only when a description came first, so off-territory text never
            // starts with a blank line.
            if (firstLineAdded)
            {
                descriptionBuilder.Append(Environment.NewLine);
            }

            descriptionBuilder.Append("Not on territory");

            if (!string.IsNullOrWhiteSpace(value.DistanceFromTerritory))
            {
                descriptionBuilder.Append($", {value.DistanceFromTerritory}");
            }
        }

        return descriptionBuilder.ToString();
    }
}

/*
 * Maps a search result type to its icon drawable id: destinations use the filled favourites icon,
 * animals use the species icon, and any other type returns -1 instead of a drawable id.
 */
using System.Globalization;
using Selrerix.Hunt.Models;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters
{
    public class SearchIconConverter : MvxValueConverter<SearchItemType, int>
    {
        protected override int Convert(SearchItemType value, System.Type targetType, object parameter, CultureInfo culture)
        {
            return value switch
            {
                SearchItemType.Destination => Resource.Drawable.ic_favourites_fill,
                SearchItemType.Animal => Resource.Drawable.ic_species,
                _ => -1
            };
        }
    }
}

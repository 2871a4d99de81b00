/*
 * Maps a finance category to its icon drawable. Hunt payments and outfitter entries have icons,
 * and every other category returns -1 instead of a drawable id.
 */
using Selrerix.Hunt.Models;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters;

public class FinanceCategoryIconConverter : MvxValueConverter<FinanceCategoryType, int>
{
    protected override int Convert(FinanceCategoryType value, Type targetType, object parameter, CultureInfo culture)
    {
        switch (value)
        {
            case FinanceCategoryType.HuntPayment:
                return Resource.Drawable.ic_rooster_mini;
            case FinanceCategoryType.Outfitter:
                return Resource.Drawable.ic_dollar;
            default:
                return -1;
        }
    }
}

/*
 * Casts the bound integer to a HuntSellType and picks the matching background drawable; each sell
 * type, All included, has its own. An integer matching none of them returns -1 rather than a
 * drawable id.
 */
using Selrerix.Hunt.Domain.Hunts;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters;

public class HomeBackgroundConverter : MvxValueConverter<int, int>
{
    protected override int Convert(int value, Type targetType, object parameter, CultureInfo culture)
    {
        var key = (HuntSellType)value;

        return key switch
        {
            HuntSellType.Panthera => Resource.Drawable.new_bg_panthera,
            HuntSellType.BigGame => Resource.Drawable.new_bg_big_game,
            HuntSellType.Gobbling => Resource.Drawable.new_bg_gobbling,
            HuntSellType.Trophy => Resource.Drawable.new_bg_trophy,
            HuntSellType.Fair => Resource.Drawable.new_bg_fair_chase,
            HuntSellType.Package => Resource.Drawable.new_bg_package,
            HuntSellType.All => Resource.Drawable.new_bg_all,
            _ => -1,
        };
    }
}

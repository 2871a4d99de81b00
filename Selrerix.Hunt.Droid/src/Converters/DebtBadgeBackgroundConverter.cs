/*
 * Chooses a badge background drawable for a debt state. Partial and full debt get their own
 * backgrounds, while Undefined, NotNeeded and any other value share the empty one.
 */
using Selrerix.Hunt.Models;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters;

public class DebtBadgeBackgroundConverter : MvxValueConverter<DebtType, int>
{
    protected override int Convert(DebtType value, Type targetType, object parameter, CultureInfo culture)
    {
        return value switch
        {
            DebtType.Undefined => Resource.Drawable.debt_badge_background_empty,
            DebtType.Partial => Resource.Drawable.debt_badge_background_partial,
            DebtType.Full => Resource.Drawable.debt_badge_background_full,
            DebtType.NotNeeded => Resource.Drawable.debt_badge_background_empty,
            _ => Resource.Drawable.debt_badge_background_empty,
        };
    }
}

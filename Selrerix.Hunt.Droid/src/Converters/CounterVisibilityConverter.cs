/*
 * Shows a view only for positive counts. Zero or a negative count collapses it, which frees its
 * layout space.
 */
using MvvmCross.Plugin.Visibility;
using MvvmCross.UI;

namespace Selrerix.Hunt.Droid.Converters;

public class CounterVisibilityConverter : MvxBaseVisibilityValueConverter<int>
{
    protected override MvxVisibility Convert(int value, object parameter, CultureInfo culture)
    {
        return value > 0 ? MvxVisibility.Visible : MvxVisibility.Collapsed;
    }
}

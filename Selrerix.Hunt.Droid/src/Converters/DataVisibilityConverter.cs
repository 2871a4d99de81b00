/*
 * Maps any bound value to a visibility. Null, false, zero, empty strings and empty sequences hide
 * the view, and every other value shows it. Hidden keeps the view's layout space, unlike
 * Collapsed.
 */
using MvvmCross.Plugin.Visibility;
using MvvmCross.UI;

namespace Selrerix.Hunt.Droid.Converters;

public class DataVisibilityConverter : MvxBaseVisibilityValueConverter
{
    protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
    {
        var visible = true;

        if (value == null)
        {
            visible = false;
        }

        if (value is bool boolValue)
        {
            visible = boolValue;
        }

        if (value is string stringValue)
        {
            visible = !string.IsNullOrWhiteSpace(stringValue);
        }

        if (value is int intValue)
        {
            visible = intValue != 0;
        }

        if (value is System.Collections.IEnumerable enumerable)
        {
            // Only the first element is probed, so the sequence is never fully enumerated.
            visible = enumerable.GetEnumerator().MoveNext();
        }

        if (!visible)
        {
            return MvxVisibility.Hidden;
        }

        return MvxVisibility.Visible;
    }
}

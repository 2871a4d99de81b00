/*
 * Colours one range of the bound text in the app's primary colour. Empty text gives an empty
 * spannable.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using AndroidX.Core.Content;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters;

public class HighlightedTextConverter : MvxValueConverter<HighlightTextViewModel, SpannableString>
{
    protected override SpannableString Convert(HighlightTextViewModel value, Type targetType, object parameter, CultureInfo culture)
    {
        if (string.IsNullOrEmpty(value.Text))
        {
            return new SpannableString("");
        }

        var highlightSpan = new ForegroundColorSpan(new Color(ContextCompat.GetColor(Application.Context, Resource.Color.primary)));

        var spannableString = new SpannableString(value.Text);

        // Min is the start and Max is the exclusive end, so Min 2 and Max 5 over "abcdefg" colour
        // "cde"; the range must lie within the text.
        spannableString.SetSpan(
            highlightSpan,
            value.HighlightRange.Min,
            value.HighlightRange.Max,
            SpanTypes.ExclusiveExclusive);

        return spannableString;
    }
}

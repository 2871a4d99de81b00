/*
 * Gives a button a two-part spannable label: the title in bold upper case on the first line, then
 * the description in normal style below it.
 */
using System.Runtime;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Widget;
using TypefaceStyle = Android.Graphics.TypefaceStyle;

namespace Selrerix.Hunt.Droid.Extensions;

public static class HuntViewExtensions
{
    public static void SetDetailedTitle(this Button button, string title, string description)
    {
        var spannableStringBuilder = new SpannableStringBuilder();

        // Invariant upper-casing keeps the title independent of the device locale.
        spannableStringBuilder.Append(
            new SpannableString(title.ToUpperInvariant() + "\n"), 
            new StyleSpan(TypefaceStyle.Bold), 
            SpanTypes.ExclusiveExclusive);

        spannableStringBuilder.Append(
            new SpannableString(description), 
            new StyleSpan(TypefaceStyle.Normal), 
            SpanTypes.ExclusiveExclusive);

        button.SetText(spannableStringBuilder, TextView.BufferType.Spannable);
    }
}

/*
 * Splits a title at its first '/' and bolds the part before it, leaving the slash and the rest in
 * normal style.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using MvvmCross.Converters;
using System;
using System.Globalization;
using System.Linq;

namespace Selrerix.Hunt.Droid.Converters
{
    public class HuntTitleConverter : MvxValueConverter<string, SpannableString>
    {
        protected override SpannableString Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if(string.IsNullOrEmpty(value))
            {
                return new SpannableString("");
            }

            // Worked example: "Moose/Forest" gives an animalName of "Moose" (5 characters) and
            // takes the last 12 - 5 = 7 characters, "/Forest", as terrain. With no slash, the
            // whole title is bold and terrain is empty.
            var animalName = string.Concat(value.TakeWhile(x => x != '/'));
            var terrain = string.Concat(value.TakeLast(value.Length - animalName.Length));

            var boldSpan = new StyleSpan(TypefaceStyle.Bold);
            var normalSpan = new StyleSpan(TypefaceStyle.Normal);

            var incomeSpanString = new SpannableString(value);
            // End index is animalName.Length (exclusive), so the bold stops just before the
            // slash.
            incomeSpanString.SetSpan(boldSpan, 0, animalName.Length, SpanTypes.ExclusiveExclusive);
            // In the example, IndexOf("/Forest") is 5 and the end is Length - 1 = 11. When terrain
            // is empty, IndexOf returns 0.
            incomeSpanString.SetSpan(normalSpan, value.IndexOf(terrain), value.Length - 1, SpanTypes.ExclusiveExclusive);
            return incomeSpanString;
        }
    }
}

/*
 * Describes what a minimum price covers: days, hunters, guests and included species, one clause
 * per line, with the species names in bold silver. The text is built in a StringBuilder first
 * while recording where the species list starts and ends. The spans are applied at those offsets
 * only after the text is final.
 */
using Android.App;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Humanizer;
using MvvmCross.Converters;
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Selrerix.Hunt.Droid.Converters
{
    public class HuntPriceDetailsConverter : MvxValueConverter<MinPriceDetailsViewModel, SpannableString>
    {
        protected override SpannableString Convert(MinPriceDetailsViewModel value, Type targetType, object parameter, CultureInfo culture)
        {
            int? startHighlightInterval = null;
            int? finishHighlightInterval = null;

            // Humanizer pluralizes the noun, so 1 gives "for 1 day" and 5 gives "for 5 days".
            var text = new StringBuilder($"for {"day".ToQuantity(value.DurationInDays)}");
            // Zero hunters or guests leave their clause out entirely.
            if (value.HuntersCount > 0)
            {
                text.Append($",{Environment.NewLine}{"hunter".ToQuantity(value.HuntersCount)}");
            }

            if (value.GuestsCount > 0)
            {
                text.Append($",{Environment.NewLine}{"guest".ToQuantity(value.GuestsCount)}");
            }

            SpannableString textSpan;

            // Worked example: 5 days, 2 hunters, no guests and species Moose and Bear give "for 5
            // days,\n2 hunters\n with Moose, Bear included". The highlight starts right after "
            // with " and spans 11 characters.
            if (value.Species.Count > 0)
            {
                text.Append($"{Environment.NewLine} with ");
                var species = string.Join(", ", value.Species);
                // The start offset is read before the species are appended, so text.Length at this
                // point is exactly where they begin.
                startHighlightInterval = text.Length;
                finishHighlightInterval = startHighlightInterval + species.Length;
                text.Append(species);
                text.Append(" included");
            }

            textSpan = new SpannableString(text.ToString());

            // Both offsets are set together only in the species branch, so spans are applied only
            // when species exist.
            if (startHighlightInterval != null && finishHighlightInterval != null)
            {
                var foregroundHighlightSpan = new ForegroundColorSpan(new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(Application.Context, Resource.Color.silver)));
                var boldSpan = new StyleSpan(TypefaceStyle.Bold);

                textSpan.SetSpan(foregroundHighlightSpan, startHighlightInterval.Value, finishHighlightInterval.Value, SpanTypes.InclusiveInclusive);
                textSpan.SetSpan(boldSpan, startHighlightInterval.Value, finishHighlightInterval.Value, SpanTypes.InclusiveInclusive);
            }

            return textSpan;
        }
    }
}

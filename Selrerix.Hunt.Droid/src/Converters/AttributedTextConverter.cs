/*
 * Turns an AttributedTextViewModel's list of text pieces into one Android spannable for an
 * MvvmCross binding. Pieces are appended in order, and a piece is made bold over its whole length
 * when its attributes include Bold; other attribute values add no styling.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters;

public class AttributedTextConverter : MvxValueConverter<AttributedTextViewModel, ISpannable>
{
    protected override ISpannable Convert(AttributedTextViewModel value, Type targetType, object parameter, CultureInfo culture)
    {
        // A null view model or an empty piece list yields null rather than an empty spannable.
        if (value == null || value.AttributedText.IsEmpty())
        {
            return null;
        }

        var builder = new SpannableStringBuilder();

        foreach (var attributedText in value.AttributedText)
        {
            var spannableString = new SpannableString(attributedText.Text);

            if (!attributedText.Attributes.IsEmpty())
            {
                foreach (var attribute in attributedText.Attributes)
                {
                    if (attribute == AttributedTextType.Bold)
                    {
                        var boldSpan = new StyleSpan(TypefaceStyle.Bold);

                        // InclusiveInclusive lets the bold span grow over text inserted at either
                        // edge of this piece.
                        spannableString.SetSpan(boldSpan, 0, attributedText.Text.Length, SpanTypes.InclusiveInclusive);
                    }
                }
            }

            builder.Append(spannableString);
        }

        return builder;
    }
}

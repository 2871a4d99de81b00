/*
 * Renders a booking's extra paid services as one spannable, with one entry per service separated
 * by newlines. GetExtraPaidString builds each entry as the name, a space and a bold price, then
 * the description on its own line in the menu icon tint colour. Null input or a service list with
 * no entries yields null.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using AndroidX.Core.Content;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Mobile.Extensions;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters;

public class ExtraPaidServicesTextConverter : MvxValueConverter<BookingExtraPaidServicesViewModel, ISpannable>
{
    protected override ISpannable Convert(BookingExtraPaidServicesViewModel value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null || value.ExtraPaidServices.IsEmpty())
        {
            return null;
        }

        var builder = new SpannableStringBuilder();
        var servicesStrings = value.ExtraPaidServices.Select(GetExtraPaidString).ToList();

        foreach (var i in servicesStrings)
        {
            builder.Append(i);

            if (servicesStrings.IndexOf(i) < servicesStrings.Count - 1)
            {
                builder.Append("\n");
            }
        }

        return builder;
    }

    private ISpannable GetExtraPaidString(BookingExtraPaidServicesViewModel.PaidServiceViewModel paidService)
    {
        var builder = new SpannableStringBuilder();

        var name = new SpannableString(paidService.Name);

        // The price shows PriceFrom with the currency symbol directly in front of it, with no
        // space between.
        var priceString = paidService.Amount.CurrencySymbol + paidService.Amount.PriceFrom.ToPriceString(true);

        var price = new SpannableString(priceString);

        price.SetSpan(
            new StyleSpan(TypefaceStyle.Bold),
            0,
            priceString.Length,
            SpanTypes.InclusiveExclusive);

        var description = new SpannableString(paidService.Description);

        // The colour is resolved through the application context each time a service is rendered.
        description.SetSpan(
            new ForegroundColorSpan(new Color(ContextCompat.GetColor(Application.Context, Resource.Color.menuIconTintColor))),
            0, 
            paidService.Description.Length, 
            SpanTypes.InclusiveExclusive);

        builder.Append(name);
        builder.Append(new SpannableString(" "));
        builder.Append(price);

        // The line break goes in only for a non-empty description; an empty description is still
        // appended but adds no characters.
        if (!paidService.Description.IsEmpty())
        {
            builder.Append(new SpannableString("\n"));
        }

        builder.Append(description);

        return builder;
    }
}

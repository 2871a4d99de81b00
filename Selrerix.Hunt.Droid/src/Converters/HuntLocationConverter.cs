/*
 * Formats a location as "region, country", or as only the country when the region is blank.
 */
using Selrerix.Hunt.ViewModels.SharedViewModels;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Selrerix.Hunt.Droid.Converters
{
    public class HuntLocationConverter : MvxValueConverter<LocationViewModel, string>
    {
        protected override string Convert(LocationViewModel value, Type targetType, object? parameter, CultureInfo? culture)
        {
            if (value == null)
            {
                // A null location shows the binding parameter's text, so a placeholder can come
                // from the binding. With no parameter it shows an empty string.
                return parameter?.ToString() ?? "";
            }

            if(!string.IsNullOrWhiteSpace(value.CountryRegion))
            {
                return $"{value.CountryRegion}, {value.Country}";
            }

            return value.Country;
        }
    }
}

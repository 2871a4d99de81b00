/*
 * Supplies the strikethrough paint flag for a bound price text view.
 */
using Android.Graphics;
using MvvmCross.Converters;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Selrerix.Hunt.Droid.Converters
{
    public class HuntOldPricePaintFlagsConverter : MvxValueConverter<bool, IEnumerable<PaintFlags>>
    {
        /// <summary>
        /// The same one-flag list is returned for true and for false, because the bound value is
        /// never read.
        /// </summary>
        protected override IEnumerable<PaintFlags> Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return new List<PaintFlags>()
            {
                PaintFlags.StrikeThruText
            };
        }
    }
}

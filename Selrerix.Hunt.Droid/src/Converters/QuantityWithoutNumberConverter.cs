/*
 * Keeps only the word from the base converter's output by taking the text after the last space;
 * for example, "3 days" becomes "days".
 */
using System;
using System.Globalization;
using System.Linq;
using Humanizer;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters
{
    public class QuantityWithoutNumberConverter : QuantityConverter
    {
        protected override string Convert(int value, Type targetType, object parameter, CultureInfo culture)
        {
            return base.Convert(value, targetType, parameter, culture).Split(" ").Last();
        }
    }
}

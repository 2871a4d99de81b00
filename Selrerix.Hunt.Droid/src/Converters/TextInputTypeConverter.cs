/*
 * Maps an input content kind to Android keyboard flags for a bound field, so email, name-like, web
 * address, phone and number fields each get a suitable keyboard.
 */
using System;
using System.Globalization;
using Android.Text;
using Android.Widget;
using Selrerix.Hunt.Models;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters
{
    public class TextInputTypeConverter : MvxValueConverter<InputContentType, InputTypes>
    {
        protected override InputTypes Convert(InputContentType value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case InputContentType.Email:
                    // Text variations are combined with ClassText, because a variation flag only
                    // applies within the text class.
                    return InputTypes.ClassText | InputTypes.TextVariationEmailAddress;

                case InputContentType.Name:
                case InputContentType.Address:
                case InputContentType.City:
                    // Address and City reuse the name variation so they get the same sentence
                    // capitalisation.
                    return InputTypes.ClassText | InputTypes.TextFlagCapSentences | InputTypes.TextVariationPersonName;
                case InputContentType.Uri:
                    return InputTypes.ClassText | InputTypes.TextVariationUri;
                case InputContentType.Phone:
                    return InputTypes.ClassPhone;
                case InputContentType.Number:
                    return InputTypes.ClassNumber;
                case InputContentType.Decimal:
                    // The decimal flag lets a fractional point be typed.
                    return InputTypes.ClassNumber | InputTypes.NumberFlagDecimal;
                default:
                    return InputTypes.ClassText;
            }
        }
    }
}

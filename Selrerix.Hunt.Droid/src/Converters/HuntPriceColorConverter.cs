/*
 * Picks a price text color: bronze when the bound flag is true and baseRed when it is false.
 */
using Android.App;
using Android.Graphics;
using AndroidX.Core.Content;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Selrerix.Hunt.Droid.Converters
{
    public class HuntPriceColorConverter : MvxValueConverter<bool, Color>
    {
        protected override Color Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            var colorId = value ? Resource.Color.bronze : Resource.Color.baseRed;
            // ContextCompat resolves the resource id to a packed color int through the application
            // context, and Color wraps that int.
            return new Color(ContextCompat.GetColor(Application.Context, colorId));
        }
    }
}

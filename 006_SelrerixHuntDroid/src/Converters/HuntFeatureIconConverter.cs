using Selrerix.Hunt.Domain.Hunts;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Selrerix.Hunt.Droid.Converters
{
    /// <summary>
    /// Maps each trip feature to its drawable; features not listed fall to -1, which is not a valid
    /// resource id, so callers must treat it as "no icon".
    /// </summary>
    public class HuntFeatureIconConverter : MvxValueConverter<HuntFeature, int>
    {
        protected override int Convert(HuntFeature value, Type targetType, object? parameter, CultureInfo? culture)
        {
            // Some icons do not match their feature name (Sable shows the kangaroo, Wolf the wild
            // hog); the mapping is kept as the table states.
            return value switch
            {
                HuntFeature.Fishing => Resource.Drawable.FishRodFishIcon,
                HuntFeature.WingShooting => Resource.Drawable.DuckIcon,
                HuntFeature.Boar => Resource.Drawable.WildboarIcon,
                HuntFeature.DeerAndMooseFamily => Resource.Drawable.MooseIcon,
                HuntFeature.Predators => Resource.Drawable.WildhogIcon,
                _ => -1,
            };
        }
    }
}

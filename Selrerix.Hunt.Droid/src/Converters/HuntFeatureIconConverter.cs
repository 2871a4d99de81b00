/*
 * Maps each hunt feature value to the drawable resource id of its icon, for bindings that set an
 * image from an integer. A single switch does the whole conversion, and no other state or call is
 * involved.
 */
using Selrerix.Hunt.Domain.Hunts;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Selrerix.Hunt.Droid.Converters
{
    public class HuntFeatureIconConverter : MvxValueConverter<HuntFeature, int>
    {
        /// <summary>
        /// The value is matched against a fixed list of features. A feature with no arm here,
        /// including any member later added to HuntFeature, falls through to -1, which names no
        /// drawable. Adding a feature therefore needs a matching arm here to get an icon.
        /// </summary>
        protected override int Convert(HuntFeature value, Type targetType, object? parameter, CultureInfo? culture)
        {
            // Each arm pairs one feature with one drawable. The icon names don't always echo the
            // feature names, so go by the arm itself when changing an icon.
            return value switch
            {
                HuntFeature.Hunting => Resource.Drawable.BowArrowIcon,
                HuntFeature.Sightseeing => Resource.Drawable.ConferenceIcon,
                HuntFeature.PracticalShooting => Resource.Drawable.GunsAmmunitionIcon,
                HuntFeature.Fishing => Resource.Drawable.FishRodFishIcon,
                HuntFeature.FlyFishing => Resource.Drawable.FishingLureIcon,
                HuntFeature.TrapShooting => Resource.Drawable.ShootingTargetIcon,
                HuntFeature.SkeetShooting => Resource.Drawable.ShotshellIcon,
                HuntFeature.Archery => Resource.Drawable.BowIcon,
                HuntFeature.Bonfire => Resource.Drawable.FireIcon,
                HuntFeature.Coaching => Resource.Drawable.CaptainIcon,
                HuntFeature.Bear => Resource.Drawable.BearIcon,
                HuntFeature.Bird => Resource.Drawable.DuckIcon,
                HuntFeature.Boar => Resource.Drawable.WildboarIcon,
                HuntFeature.Moose => Resource.Drawable.MooseIcon,
                HuntFeature.Sable => Resource.Drawable.KangarooIcon,
                HuntFeature.Wolf => Resource.Drawable.WildhogIcon,
                HuntFeature.Snowmobile => Resource.Drawable.SnowmobileIcon,
                HuntFeature.Hike => Resource.Drawable.MootainSkiIcon,
                HuntFeature.Horseback => Resource.Drawable.HorseIcon,
                _ => -1,
            };
        }
    }
}

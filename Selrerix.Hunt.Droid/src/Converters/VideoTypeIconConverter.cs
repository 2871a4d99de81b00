/*
 * Maps a video type to its icon drawable id; four types have icons, and any other type returns -1,
 * the value the background binding here treats as no resource.
 */
using System.Globalization;
using Selrerix.Hunt.Domain.Videos;
using MvvmCross.Converters;

namespace Selrerix.Hunt.Droid.Converters
{
    public class VideoTypeIconConverter : MvxValueConverter<VideoType, int>
    {
        protected override int Convert(VideoType value, System.Type targetType, object parameter, CultureInfo culture)
        {
            return value switch
            {
                VideoType.Lifestyle => Resource.Drawable.ic_lifestyle,
                VideoType.SpeciesInfo => Resource.Drawable.ic_calendar,
                VideoType.TNC => Resource.Drawable.ic_star,
                VideoType.Presentation => Resource.Drawable.ic_tv_white,
                _ => -1,
            };
        }
    }
}

/*
 * Wraps one video as a carousel card with a thumbnail, a title and a watched flag, and keeps the
 * source DTO.
 */
using Selrerix.Hunt.Dto.Videos;

namespace Selrerix.Hunt.ViewModels.SharedViewModels;

public class VideoCarouselItemViewModel : ItemViewModel
{
    private string? _thumbnailUrl;
    private string? _title;
    private bool _watched;

    public VideoCarouselItemViewModel(VideoDto video, bool watched)
    {
        ThumbnailUrl = video.ThumbnailUrl;
        Title = video.Title;
        Watched = watched;
        Video = video;
    }

    public string? ThumbnailUrl
    {
        get => _thumbnailUrl;
        private set => SetProperty(ref _thumbnailUrl, value);
    }

    public string? Title
    {
        get => _title;
        private set => SetProperty(ref _title, value);
    }

    public bool Watched
    {
        get => _watched;
        // Unlike the other setters this one is public, so the watched state can change after the
        // card is built; the change raises notification for bound views.
        set => SetProperty(ref _watched, value);
    }

    internal VideoDto Video { get; private set; }
}

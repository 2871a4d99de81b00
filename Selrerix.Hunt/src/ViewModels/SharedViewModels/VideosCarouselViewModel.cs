/*
 * Fills a video carousel with the first page of videos under the default filter, at most
 * ItemsLimit of them. It marks each one as watched or not through the videos service, lists
 * unwatched videos first and puts the newest first within each group.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selrerix.Hunt.Commands.Videos;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using MvvmCross.Commands;

namespace Selrerix.Hunt.ViewModels.SharedViewModels;

public class VideosCarouselViewModel : CarouselCollectionViewModel<VideoCarouselItemViewModel>
{
    private readonly IVideosService _videosService;

    public VideosCarouselViewModel(PageViewModel page,
        IMvxAsyncCommand<VideoCarouselItemViewModel> selectVideoCommand,
        IMvxAsyncCommand showAllVideosCommand,
        int videosLimit,
        IVideosService videosService)
        : base(page, string.Empty, selectVideoCommand, showAllVideosCommand, videosLimit)
    {
        _videosService = videosService;
    }

    public override bool ShowAllItems => true;

    protected override async Task<CorouselItemsFetchResult<VideoCarouselItemViewModel>> FetchItems()
    {
        // Starts at offset 0, so only the first ItemsLimit videos are requested.
        var videos = await _videosService.GetVideos(0, ItemsLimit.Value, VideoSearchFilter.Default);

        return new CorouselItemsFetchResult<VideoCarouselItemViewModel>
        {
            Items = SortVideos(videos.Items
                ?.Select(x => new VideoCarouselItemViewModel(x, _videosService.IsVideoWatched(x.SourceId))))
                ?.ToList(),
            TotalCount = videos?.TotalCount ?? default
        };
    }

    private IEnumerable<VideoCarouselItemViewModel> SortVideos(IEnumerable<VideoCarouselItemViewModel> items)
    {
        // False sorts before true, so unwatched videos come first. For example, watched A
        // (newest), unwatched B (old) and unwatched C (new) end up as C, B, A.
        return items
            ?.OrderBy(x => x.Watched)
            ?.ThenByDescending(x => x.Video.CreationDate);
    }
}

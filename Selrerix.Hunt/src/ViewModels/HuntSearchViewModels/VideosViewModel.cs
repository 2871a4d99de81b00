/*
 * Shows a paged list of videos loaded through IVideosService using the current VideoSearchFilter,
 * and lets the user open a video in a media gallery or go to a filter screen. The filter starts
 * from the value saved in ISettingsService, or the default, during Prepare, and Initialize then
 * counts its conditions and loads the first page. Filter changes published as
 * VideoFilterChangedEvent replace the filter, refresh the count and reload the pages.
 * GetVideosPage reads the filter field each time a page is requested, so every reload uses the
 * latest filter.
 */
using System;
using System.Threading.Tasks;
using Selrerix.Hunt.Commands.Videos;
using Selrerix.Hunt.Dto.Videos;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Hunt.ViewModels.VideosViewModels;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using System.Linq;

namespace Selrerix.Hunt.ViewModels.HuntSearchViewModels
{
    public class VideosViewModel : PageViewModel
    {
        private readonly IVideosService _videosService;
        private readonly ISettingsService _settingsService;
        private readonly IMvxMessenger _messenger;

        private readonly MvxSubscriptionToken _filterChangedEventToken;

        private VideoSearchFilter _filter;
        private int _filtersCount;

        public VideosViewModel(IVideosService videosService, ISettingsService settingsService, IMvxMessenger messenger)
        {
            _videosService = videosService;
            _settingsService = settingsService;
            _messenger = messenger;
            
            // The token is kept in a field because MvvmCross messenger subscriptions last only
            // while their token is alive.
            _filterChangedEventToken = _messenger.SubscribeOnMainThread<VideoFilterChangedEvent>(OnVideoFilterChanged);

            Videos = new PagedCollectionViewModel<VideoPreviewItemViewModel>(this, GetVideosPage);
            Videos.State.EmptyMessage = "No videos found matching your search criterias";
            // A failed load shows a retry action that simply reloads the pages.
            Videos.State.ErrorCommand = Videos.ReloadItemsCommand;
            
            SelectVideoCommand = CreateAsyncCommand<VideoPreviewItemViewModel>(SelectVideo);
            ChangeFiltersCommand = CreateAsyncCommand(ChangeFilters);
        }


        public PagedCollectionViewModel<VideoPreviewItemViewModel> Videos { get; }
        public VideoSearchFilter Filter
        {
            get => _filter;
            private set
            {
                // SetProperty returns false when the new value equals the old one, so an unchanged
                // filter is not saved and causes no reload.
                if (SetProperty(ref _filter, value))
                {
                    SaveFilterSettings(_filter);
                    UpdateFiltersCount(_filter);
                    Videos.ReloadItemsCommand.Execute();
                }
            }
        }
        public int FiltersCount
        {
            get => _filtersCount;
           private set => SetProperty(ref _filtersCount, value);
        }
        
        public override void Prepare()
        {
            base.Prepare();
            // A null saved filter falls back to VideoSearchFilter.Default, so later calls to
            // ConditionsCount have a value to work on.
            _filter = _settingsService.VideosFilter ?? VideoSearchFilter.Default;
        }

        public override Task Initialize()
        {
            UpdateFiltersCount(_filter);
            Videos.ReloadItemsCommand.Execute();
            return base.Initialize();
        }
        
        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            // When the view is not finishing, the subscription is kept so filter events still
            // arrive if the view is shown again.
            if (!viewFinishing)
                return;
            _filterChangedEventToken?.Dispose();
        }
        
        public IMvxAsyncCommand ChangeFiltersCommand { get; private set; }
        
        private async Task ChangeFilters()
        {
            var request = new VideoFilterViewRequest(_filter, Videos.TotalItemsCount);
            await NavigationService.Navigate<VideoFiltersViewModel, VideoFilterViewRequest>(request);
        }
        
        
        public IMvxAsyncCommand<VideoPreviewItemViewModel> SelectVideoCommand { get; private set; }
        
        private async Task SelectVideo(VideoPreviewItemViewModel item)
        {
            // The gallery gets every loaded item, not just the tapped one, so the user can swipe
            // through them; IndexOf gives the start position, for example 2 when the third item is
            // tapped.
            var galleryItems = Videos.Items.Select(x => new MediaGalleryItem(x.Video)).ToList();
            var startIndex = Videos.Items.IndexOf(item);
            
            var request = new MediaGalleryViewRequest(galleryItems, startIndex);
            await NavigationService.Navigate<MediaGalleryViewModel, MediaGalleryViewRequest>(request);
            
            // The open event is published only after the navigation task completes.
            Messenger.Publish(new VideoOpenEvent(this, item.Video, GetType().Name));
        }
        
        private async Task<PageCollectionResponse<VideoPreviewItemViewModel>> GetVideosPage(int pageIndex, int pageSize)
        {
            var videosPage = await _videosService.GetVideos(pageIndex, pageSize, _filter);
            return PageCollectionResponse<VideoPreviewItemViewModel>.FromPagedResponse<VideoDto>(videosPage,
                video => new VideoPreviewItemViewModel(video));
        }


        private void UpdateFiltersCount(VideoSearchFilter filter)
        {
            FiltersCount = filter.ConditionsCount();
        }
        
        private void SaveFilterSettings(VideoSearchFilter filter)
        {
            _settingsService.VideosFilter = filter;
        }
        
        private void OnVideoFilterChanged(VideoFilterChangedEvent e)
        {
            // The field is set directly, so the Filter setter and its settings save do not run;
            // the count and reload are done here instead.
            _filter = e.Filter;
            UpdateFiltersCount(_filter);
            Videos.ReloadItemsCommand.ExecuteAsync();
        }
    }
}

/*
 * Drives the home screen by building five carousels (videos, top offers, testimonials, discounts
 * and new hunts), starting their loads on a shared task queue during Initialize, and exposing
 * navigation commands for the profile, search, the video gallery, full result lists and hunt
 * details. The constructor creates the commands first and then passes them into the carousels, so
 * item taps and "show all" actions inside a carousel call back into this class. Each hunt
 * carousel's filter is also stored in a field, so the matching show-all command opens search
 * results with that same filter instance. Main-thread messenger subscriptions update the user
 * header, the currency of two carousels and the videos' watched flags until the view finishes.
 */
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.ViewModels.LoginViewModels;
using Selrerix.Hunt.ViewModels.ProfileViewModels;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.ViewModels.HuntSearchViewModels;
using Selrerix.Hunt.ViewModels.HuntDetailsViewModels;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Mobile.Infrastructure;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MvvmCross.Plugin.Messenger;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.Services;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Selrerix.Hunt.ViewModels.HomeViewModels
{
    public class HomeViewModel : PageViewModel
    {
        #region Fields

        /// <summary>
        /// Set by the Create*Filter helpers while the constructor runs; each is the same instance
        /// passed to its carousel, and the matching Show*Hunts command reuses it.
        /// </summary>
        HuntSearchFilter _topHuntsFilter;
        HuntSearchFilter _discountHuntsFilter;
        HuntSearchFilter _newHuntsFilter;


        /// <summary>
        /// Receives each carousel load from Initialize, in the order the carousels are set up
        /// there.
        /// </summary>
        private readonly TaskQueue _carouselsQueue;

        /// <summary>
        /// Kept so that ViewDestroy can dispose them and end the subscriptions.
        /// </summary>
        private readonly MvxSubscriptionToken _currencyChangedEventToken;
        private readonly MvxSubscriptionToken _userUpdatedEventToken;
        private readonly MvxSubscriptionToken _videoWatchedEventToken;

        private readonly IHuntsService _huntsService;
        private readonly IVideosService _videosService;
        private readonly ISettingsService _settingsService;
        private readonly ICurrencyService _currencyService;

        /// <summary>
        /// Item limits passed to the carousels: 8 for the video carousel and 20 for each hunt
        /// carousel.
        /// </summary>
        private const int VideoCarouselLimit = 8;
        private const int HuntsCarouselLimit = 20;

        private UserViewModel _user;
        /// <summary>
        /// Index of the header image, cycled through 0 to 6 by UpdateHeaderImage and saved through
        /// the settings service.
        /// </summary>
        private int _headerImageIndex;

        #endregion

        #region ViewModels

        public HomeViewModel(IHuntsService huntsService, IVideosService videosService, 
            ISettingsService settingsService, ICurrencyService currencyService)
        {
            _carouselsQueue = new TaskQueue();

            _huntsService = huntsService;
            _videosService = videosService;
            _settingsService = settingsService;
            _currencyService = currencyService;

            // Handlers run on the main thread, so they can change bound properties and carousel
            // items directly.
            _currencyChangedEventToken = Messenger.SubscribeOnMainThread<CurrencyChangedEvent>(OnCurrencyChanged);
            _userUpdatedEventToken = Messenger.SubscribeOnMainThread<UserUpdatedEvent>(OnUserUpdated);
            _videoWatchedEventToken = Messenger.SubscribeOnMainThread<VideoWathcedStateUpdatedEvent>(OnVideoWatched);


            // The commands must exist before the carousels below are built, because the carousels
            // take them as constructor arguments; if they were created later, null would be passed
            // instead.
            ShowProfileCommand = CreateAsyncCommand(nameof(ShowProfileCommand), ShowProfile);
            ShowSearchCommand = CreateAsyncCommand(nameof(ShowSearchCommand), ShowSearch);
            ShowNearbyHuntsCommand = CreateAsyncCommand(nameof(ShowNearbyHuntsCommand), ShowNearbyHunts);

            SelectVideoCommand = CreateAsyncCommand<VideoCarouselItemViewModel>(nameof(SelectVideoCommand), SelectVideo);
            ShowVideosCommand = CreateAsyncCommand(nameof(ShowVideosCommand), ShowVideos);

            SelectHuntCommand = CreateAsyncCommand<HuntCarouselItemViewModel>(nameof(SelectHuntCommand), SelectHunt);
            ShowTopHuntsCommand = CreateAsyncCommand(nameof(ShowTopHuntsCommand), ShowTopHunts);
            ShowDiscountHuntsCommand = CreateAsyncCommand(nameof(ShowDiscountHuntsCommand), ShowDiscountHunts);
            ShowNewHuntsCommand = CreateAsyncCommand(nameof(ShowNewHuntsCommand), ShowNewHunts);
            // This is a long-operation command with a wait message because SelectTestimonial first
            // awaits a hunt-details lookup before it navigates.
            SelectTestimonialCommand = CreateLongOperationCommand<TestimonialCarouselItemViewModel>(nameof(SelectTestimonialCommand), SelectTestimonial, "Please wait...");

            Videos = new VideosCarouselViewModel(this, SelectVideoCommand, 
                ShowVideosCommand, VideoCarouselLimit, _videosService);
            // All three hunt carousels sort by date; they differ only in title, show-all command
            // and filter.
            TopHunts = new HuntsCarouselViewModel(this, "Top offers", SelectHuntCommand, ShowTopHuntsCommand, 
                HuntsCarouselLimit, _huntsService, CreateTopFilter(), SortCategory.Date);
            Testimonials = new TestimonialsCarouselViewModel(this, "Testimonials", 
                SelectTestimonialCommand, _huntsService);
            DiscountHunts = new HuntsCarouselViewModel(this, "Cancellation and discounts", SelectHuntCommand, 
                ShowDiscountHuntsCommand, HuntsCarouselLimit, _huntsService, 
                CreateDiscountFilter(), SortCategory.Date);
            NewHunts = new HuntsCarouselViewModel(this, "New hunts", SelectHuntCommand, 
                ShowNewHuntsCommand, HuntsCarouselLimit, _huntsService, 
                CreateNewHuntsFilter(), SortCategory.Date);
        }

        #endregion

        #region Properties

        public UserViewModel User
        {
            get => _user;
            private set => SetProperty(ref _user, value);
        }

        public int HeaderImageIndex
        {
            get => _headerImageIndex;
            private set => SetProperty(ref _headerImageIndex, value);
        }

        public VideosCarouselViewModel Videos { get; private set; }

        public HuntsCarouselViewModel TopHunts { get; private set; }

        public TestimonialsCarouselViewModel Testimonials { get; private set; }

        public HuntsCarouselViewModel DiscountHunts { get; private set; }

        public HuntsCarouselViewModel NewHunts { get; private set; }


        #endregion

        #region Methods

        public override Task Initialize()
        {
            UpdateUser();
            UpdateHeaderImage();

            // Each carousel is put into its reloading state synchronously before its load is
            // queued, so the view shows that state at once.
            Videos.DataCarouselPanel.SetReloadingState();
            // The task returned by PutCarouselUpdateInQueue is not awaited, so Initialize returns
            // base.Initialize() without waiting for any carousel to finish loading.
            PutCarouselUpdateInQueue(() => Videos.UpdateItemsCommand.ExecuteAsync());

            TopHunts.DataCarouselPanel.SetReloadingState();
            PutCarouselUpdateInQueue(() => TopHunts.UpdateItemsCommand.ExecuteAsync());

            Testimonials.DataCarouselPanel.SetReloadingState();
            PutCarouselUpdateInQueue(() => Testimonials.UpdateItemsCommand.ExecuteAsync());

            DiscountHunts.DataCarouselPanel.SetReloadingState();
            PutCarouselUpdateInQueue(() => DiscountHunts.UpdateItemsCommand.ExecuteAsync());

            NewHunts.DataCarouselPanel.SetReloadingState();
            PutCarouselUpdateInQueue(() => NewHunts.UpdateItemsCommand.ExecuteAsync());


            return base.Initialize();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Disposing the tokens unsubscribes; without it a finished screen would still react
            // to currency, user and video events.
            base.ViewDestroy(viewFinishing);
            // When the view is destroyed without finishing, the subscriptions are kept and the
            // handlers stay active.
            if (!viewFinishing)
                return;

            _currencyChangedEventToken?.Dispose();
            _userUpdatedEventToken?.Dispose();
            _videoWatchedEventToken?.Dispose();
        }

        #endregion

        #region Commands

        /// <summary>
        /// Shows profile or login screen if not logged in.
        /// </summary>
        public IMvxAsyncCommand ShowProfileCommand { get; private set; }
        private async Task ShowProfile()
        {
            // A logged-in user is switched to the profile tab through a presentation hint rather
            // than by pushing a new screen; anyone else gets the login screen.
            if (AuthenticationService.IsLoggedIn)
                await NavigationService.ChangePresentation(new SelectTabPresentationHint(typeof(ProfileViewModel)));
            else
                await NavigationService.Navigate<LoginViewModel>();
        }

        /// <summary>
        /// Shows search screen.
        /// </summary>
        public IMvxAsyncCommand ShowSearchCommand { get; private set; }
        private async Task ShowSearch()
        {
            await NavigationService.Navigate<SearchViewModel>();
        }

        /// <summary>
        /// Shows search screen with empty filter.
        /// </summary>
        public IMvxAsyncCommand ShowNearbyHuntsCommand { get; private set; }
        private async Task ShowNearbyHunts()
        {
            // Uses HuntSearchFilter.Default instead of any carousel filter, and sends the current
            // currency in the request itself.
            var huntsViewRequest = new SearchHuntsViewRequest
            {
                Filter = HuntSearchFilter.Default,
                Currency = _currencyService.CurrentCurrency,
                SortCategory = SortCategory.Date
            };
            await NavigationService.Navigate<SearchHuntsViewModel, SearchHuntsViewRequest>(huntsViewRequest, PresentationHelper.ChildPresentaion);
        }

        /// <summary>
        /// Navigates to media galery with hunts videos.
        /// </summary>
        public IMvxAsyncCommand<VideoCarouselItemViewModel> SelectVideoCommand { get; private set; }
        private async Task SelectVideo(VideoCarouselItemViewModel videoItem)
        {
            // Every video in the carousel becomes a gallery item, so the gallery can page through
            // all of them, starting at the one that was tapped.
            var galleryItems = Videos.Items.Select(x =>
                new MediaGalleryItem(x.Video, VideoItemSettings.Default)).ToList();

            // IndexOf returns -1 when the item is not in Videos.Items, and that value is passed on
            // unchanged as the start index.
            int startIndex = Videos.Items.IndexOf(videoItem);
            var request = new MediaGalleryViewRequest(galleryItems, startIndex);

            await NavigationService.Navigate<MediaGalleryViewModel, MediaGalleryViewRequest>(request);

            // The open event is published only after the awaited navigation completes, with this
            // class's type name given as the source.
            Messenger.Publish(new VideoOpenEvent(this, videoItem.Video, GetType().Name));
        }


        /// <summary>
        /// Navigates to videos search screen.
        /// </summary>
        public IMvxAsyncCommand ShowVideosCommand { get; private set; }
        private async Task ShowVideos()
        {
            await NavigationService.Navigate<VideosViewModel>();
        }


        /// <summary>
        /// Shows all hunts by top hunts filter.
        /// </summary>
        public IMvxAsyncCommand ShowTopHuntsCommand { get; private set; }
        private async Task ShowTopHunts()
        {
            // Reuses _topHuntsFilter, the instance the Top offers carousel was built with, so the
            // full list runs the carousel's query; the currency is read from the currency service
            // at the moment of the tap.
            var huntsViewRequest = new SearchHuntsViewRequest
            {
                Filter = _topHuntsFilter,
                Currency = _currencyService.CurrentCurrency,
                SortCategory = SortCategory.Date
            };
            await NavigationService.Navigate<SearchHuntsViewModel, SearchHuntsViewRequest>(huntsViewRequest, PresentationHelper.ChildPresentaion);
        }

        /// <summary>
        /// Shows all hunts by discount filter.
        /// </summary>
        public IMvxAsyncCommand ShowDiscountHuntsCommand { get; private set; }
        private async Task ShowDiscountHunts()
        {
            // Same pattern as ShowTopHunts, with the cancellation and discount filter.
            var huntsViewRequest = new SearchHuntsViewRequest
            {
                Filter = _discountHuntsFilter,
                Currency = _currencyService.CurrentCurrency,
                SortCategory = SortCategory.Date
            };
            await NavigationService.Navigate<SearchHuntsViewModel, SearchHuntsViewRequest>(huntsViewRequest, PresentationHelper.ChildPresentaion);
        }

        /// <summary>
        /// Shows all hunts by new hunts filter.
        /// </summary>
        public IMvxAsyncCommand ShowNewHuntsCommand { get; private set; }
        private async Task ShowNewHunts()
        {
            // Same pattern as ShowTopHunts, with the new-hunts filter.
            var huntsViewRequest = new SearchHuntsViewRequest
            {
                Filter = _newHuntsFilter,
                Currency = _currencyService.CurrentCurrency,
                SortCategory = SortCategory.Date
            };
            await NavigationService.Navigate<SearchHuntsViewModel, SearchHuntsViewRequest>(huntsViewRequest, PresentationHelper.ChildPresentaion);
        }


        /// <summary>
        /// Navigates to hunt details.
        /// </summary>
        public IMvxAsyncCommand<HuntCarouselItemViewModel> SelectHuntCommand { get; private set; }
        private async Task SelectHunt(HuntCarouselItemViewModel huntItem)
        {
            // The details request gets a default filter that carries only the current currency,
            // not the filter of the carousel the hunt came from.
            var filter = HuntSearchFilter.Default;
            filter.Currency = _currencyService.CurrentCurrency;
            var huntDetailsRequest = new HuntDetailsViewRequest(huntItem.Hunt, filter);

            await NavigationService.Navigate<HuntDetailsViewModel, HuntDetailsViewRequest>(huntDetailsRequest);
        }

        /// <summary>
        /// Navigates to hunt with reviews.
        /// </summary>
        public IMvxAsyncCommand<TestimonialCarouselItemViewModel> SelectTestimonialCommand { get; private set; }
        private async Task SelectTestimonial(TestimonialCarouselItemViewModel testimonialItem)
        {
            // A testimonial without a hunt id is ignored, so tapping it does nothing.
            if (!testimonialItem.Testimonial.HuntId.HasValue)
                return;

            var filter = HuntSearchFilter.Default;
            filter.Currency = _currencyService.CurrentCurrency;

            // The carousel item holds only the testimonial, so the hunt details are fetched first;
            // ShowReviewsPanel then opens the details screen with its reviews panel shown.
            var huntDetails = await _huntsService.GetDetails(testimonialItem.Testimonial.HuntId.Value, filter);
            var huntDetailsRequest = new HuntDetailsViewRequest(huntDetails, filter) { ShowReviewsPanel = true };

            await NavigationService.Navigate<HuntDetailsViewModel, HuntDetailsViewRequest>(huntDetailsRequest);
        }


        #endregion

        #region Helper Methods

        /// <summary>
        /// Returns the queue's task for this update; the callers in Initialize discard it.
        /// </summary>
        private Task PutCarouselUpdateInQueue(Func<Task> carouselUpdateTask)
        {
            return _carouselsQueue.Enqueue(carouselUpdateTask);
        }

        private void UpdateUser()
        {
            // Falls back to an empty UserViewModel when the user is logged out or CurrentUser is
            // null, so a new, non-null User is assigned on every call.
            User = AuthenticationService.IsLoggedIn && AccountService.CurrentUser != null ?
                new UserViewModel(AccountService.CurrentUser) : new UserViewModel();
        }


        private void UpdateHeaderImage()
        {
            bool isHeaderUpdated = false;
            var headerSavedInfo = _settingsService.HomeScreenImageInfo;

            // With no saved info, the header starts at image 0, and that choice is recorded with
            // the current time.
            if (headerSavedInfo == null)
            {
                HeaderImageIndex = 0;
                isHeaderUpdated = true;
            }
            else
            {
                // The index advances only when strictly more than 7 days have passed, measured in
                // local time. For example, a saved index of 3 from eight days ago gives 4, while a
                // saved 6 gives 7, which exceeds 6 and wraps to 0.
                if ((DateTime.Now - headerSavedInfo.UpdateDate).TotalDays > 7)
                {
                    int newHeaderIndex = headerSavedInfo.CurrentIndex + 1;
                    HeaderImageIndex = (newHeaderIndex <= 6) ? newHeaderIndex : 0;

                    isHeaderUpdated = true;
                }
                else
                {
                    // Within the week the saved index is shown and nothing is written, so
                    // UpdateDate keeps marking the last time the index advanced.
                    HeaderImageIndex = headerSavedInfo.CurrentIndex;
                }
            }

            if(isHeaderUpdated)
            {
                // The new date is now, so the next advance can only come more than 7 days after
                // this write.
                var headerInfo = new HomeScreenImageUpdateInfo()
                {
                    UpdateDate = DateTime.Now,
                    CurrentIndex = _headerImageIndex
                };
                _settingsService.HomeScreenImageInfo = headerInfo;
            }
        }


        private HuntSearchFilter CreateTopFilter()
        {
            // Stores the filter in its field as well as returning it; the currency is captured
            // once, while the constructor runs.
            _topHuntsFilter = new HuntSearchFilter { Tag = "top-hunt", Currency = _currencyService.CurrentCurrency };
            return _topHuntsFilter;
        }


        private HuntSearchFilter CreateDiscountFilter()
        {
            // A single filter sets both CancellationHunt and Discounted, and this one filter feeds
            // both the carousel and ShowDiscountHunts.
            _discountHuntsFilter = new HuntSearchFilter 
            { 
                CancellationHunt = true,
                Discounted = true,
                Currency = _currencyService.CurrentCurrency
            };
            return _discountHuntsFilter;
        }



        private HuntSearchFilter CreateNewHuntsFilter()
        {
            _newHuntsFilter = new HuntSearchFilter 
            { 
                NewHuntsOnly = true,
                Currency = _currencyService.CurrentCurrency
            };
            return _newHuntsFilter;
        }

        #endregion

        #region Event Handlers

        private void OnCurrencyChanged(CurrencyChangedEvent e)
        {
            // Only the discount and new-hunt carousels take the new currency and reload; the top
            // offers, testimonial and video carousels are left as they are.
            DiscountHunts.Filter.Currency = e.Currency;
            // Execute starts the reload without waiting for it, so both reloads are started one
            // after the other within this handler.
            DiscountHunts.UpdateItemsCommand.Execute();

            NewHunts.Filter.Currency = e.Currency;
            NewHunts.UpdateItemsCommand.Execute();
        }

        private void OnUserUpdated(UserUpdatedEvent e)
        {
            UpdateUser();
        }

        private void OnVideoWatched(VideoWathcedStateUpdatedEvent e)
        {
            // Rereads each video's watched flag from the videos service by SourceId rather than
            // using data from the event, so every item is brought up to date on any such event.
            foreach (var video in Videos.Items)
                video.Watched = _videosService.IsVideoWatched(video.Video.SourceId);
        }


        #endregion
    }
}

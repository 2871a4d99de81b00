/*
 * Page view model for an outfitter profile, showing one scrolling list of mixed item types in
 * DetailItems. Prepare stores the outfitter id. Initialize then loads, in order, the details row,
 * the ratings header and row, up to three reviews with a "show all" footer, and a "Top hunts"
 * header with up to three hunts. Each step appends to the list and may skip itself when there is
 * nothing to show. The commands navigate to chat, reviews, hunt search, hunt details and media
 * galleries, or toggle a hunt's favourite state. A messenger subscription keeps hunt rows'
 * favourite flags in step with the stored favourites.
 */
using MvvmCross.Commands;
using System;
using System.Threading.Tasks;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.ChatViewModels;
using MvvmCross.ViewModels;
using MvvmCross.Plugin.Messenger;
using Selrerix.Hunt.ViewModels.HuntDetailsViewModels;
using Selrerix.Hunt.ViewModels.HuntSearchViewModels;
using Selrerix.Hunt.ViewModels.OutfitterDetailsViewModels;
using Selrerix.Hunt.ViewModels.ReviewsViewModels;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Mobile.Infrastructure;
using Selrerix.Hunt.Infrastructure;
using Selrerix.Hunt.DomainEvents;
using System.Linq;
using System.Collections.Generic;
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Dto;
using Currency = Selrerix.Hunt.Currency;
using static System.Math;
using Selrerix.Hunt.Dto.Videos;
using Selrerix.Hunt.Commands.Outfitters;
using Selrerix.Hunt.Commands.Reviews;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.ExternalTypeExtensions;

namespace Selrerix.Hunt.ViewModels.OutfitterProfileViewModels
{
    public class OutfitterDetailsViewModel : PageViewModel<OutfitterDetailsViewRequest>
    {
        private int _outfitterId;
        /// <summary>
        /// Set by UpdateOutfitterInfo. UpdateRatings, UpdateReviews, UpdateHunts and ShowReviews
        /// read it without a null check, so they depend on it being loaded first.
        /// </summary>
        private GetOutfitterResponse _outfitterDetails;

        private readonly IOutfittersService _outfittersService;
        private readonly IHuntsService _huntsService;
        private readonly ICurrencyService _currencyService;
        private readonly ISettingsService _settingsService;
        /// <summary>
        /// Holding the token keeps the messenger subscription alive. MvvmCross drops weakly held
        /// subscriptions once their token is collected.
        /// </summary>
        private readonly MvxSubscriptionToken _favoriteHuntsEventToken;

        /// <summary>
        /// Upper limits for the preview sections; the full lists are reached through the see-all
        /// commands.
        /// </summary>
        const int _defaultReviewsCount = 3;
        const int _defaultHuntsCount = 3;

        /// <summary>
        /// Row order is the order of appends in InitializeDetails: details, ratings, reviews, then
        /// hunts.
        /// </summary>
        public MvxObservableCollection<ItemViewModel> DetailItems { get; } = new MvxObservableCollection<ItemViewModel>();

        private bool _outfitterDetailsVisible;
        public OutfitterDetailsViewModel(IOutfittersService outfittersService, IHuntsService huntsService, ICurrencyService currencyService, ISettingsService settingsService)
        {
            _outfittersService = outfittersService;
            _huntsService = huntsService;
            _currencyService = currencyService;
            _settingsService = settingsService;
            // The handler runs on the main thread because it changes properties of bound list
            // items.
            _favoriteHuntsEventToken = Messenger.SubscribeOnMainThread<FavoriteHuntsUpdatedEvent>(OnFavoriteHuntsUpdated);

            AskQuestionCommand = CreateAsyncCommand(nameof(AskQuestionCommand), AskQuestion);
            ShowReviewsCommand = CreateAsyncCommand(nameof(ShowReviewsCommand), ShowReviews);
            ShowHuntsCommand = CreateAsyncCommand(nameof(ShowHuntsCommand), ShowHunts);
            SelectHuntCommand = CreateAsyncCommand<HuntItemViewModel>(nameof(SelectHuntCommand), SelectHunt);
            ViewReviewBigImageCommand = CreateAsyncCommand<ReviewImageViewRequest>(nameof(ViewReviewBigImageCommand), ViewReviewBigImage);
            // Unlike the other commands, this one is a long-operation command with a wait message,
            // because ViewHuntMedia awaits a photo fetch before navigating.
            ViewHuntMediaCommand = CreateLongOperationCommand<HuntMediaViewRequest>(nameof(ViewHuntMediaCommand), ViewHuntMedia, "Please wait...");
            ToggleHuntFavoriteCommand = CreateAsyncCommand<HuntItemViewModel>(nameof(ToggleHuntFavoriteCommand), ToggleHuntFavorite);
        }

        public bool OutfitterDetailsVisible
        {
            get => _outfitterDetailsVisible;
            private set => SetProperty(ref _outfitterDetailsVisible, value);
        }

        public override void Prepare(OutfitterDetailsViewRequest parameter)
        {
            base.Prepare(parameter);
            // This id is used by every loader and by the commands, so Prepare must run before
            // Initialize.
            _outfitterId = parameter.OutfitterId;
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            // If the view is destroyed without finishing, the subscription is kept so a recreated
            // view still gets favourite updates.
            if (!viewFinishing)
                return;
            _favoriteHuntsEventToken?.Dispose();
        }

        public override Task Initialize()
        {
            // Loading is handed to ExceptionGuardedCall, and this method returns base.Initialize()
            // without waiting on any result of that call.
            ExceptionGuardedCall(InitializeDetails);
            return base.Initialize();
        }
        /// <summary>
        /// The order matters. Details must come first because later steps read _outfitterDetails,
        /// and each step appends, so the order of calls sets the order of rows.
        /// </summary>
        private async Task InitializeDetails()
        {
            await UpdateOutfitterInfo();
            await UpdateRatings();
            await UpdateReviews();
            await UpdateHunts();
        }

        public IMvxAsyncCommand AskQuestionCommand { get; private set; }
        private async Task AskQuestion()
        {
            // Returns early when the user does not end up signed in.
            var loggedIn = await EnsureUserAuthenticated();
            if (!loggedIn)
                return;

            // Only users with the hunter role can open a chat; everyone else sees an error
            // instead.
            if (AccountService.CurrentUserRoles.ContainsHunterRole())
            {
                // CompanyName is read through ?., so a null _outfitterDetails yields a null name
                // rather than an exception.
                var request = new ChatDetailsViewRequest(Chat.ChatWithOutfitter(_outfitterId, _outfitterDetails?.CompanyName), showKeyboard: true);
                await NavigationService.Navigate<ChatDetailsViewModel, ChatDetailsViewRequest>(request);
            }
            else
            {
                UserInteraction.ShowError("Sorry, option is available only for hunters");
            }
        }

        public IMvxAsyncCommand ShowReviewsCommand { get; private set; }
        private async Task ShowReviews()
        {
            // Needs _outfitterDetails to be loaded; the rows that carry this command are added
            // only after UpdateOutfitterInfo sets it.
            var request = new OutfitterReviewsViewRequest { OutfitterId = _outfitterId, ReviewsCount = _outfitterDetails.ReviewsCount };
            await NavigationService.Navigate<OutfitterReviewsViewModel, OutfitterReviewsViewRequest>(request);
        }

        public IMvxAsyncCommand ShowHuntsCommand { get; private set; }
        private async Task ShowHunts()
        {
            // The search is limited to this outfitter, priced in the current currency and sorted
            // by closest, matching the preview in UpdateHunts.
            var huntsViewRequest = new SearchHuntsViewRequest
            {
                Filter = GetOutfitterHuntsFilter(),
                Currency = _currencyService.CurrentCurrency,
                SortCategory = SortCategory.Closest
            };
            await NavigationService.Navigate<SearchHuntsViewModel, SearchHuntsViewRequest>(huntsViewRequest, PresentationHelper.ChildPresentaion);
        }

        public IMvxAsyncCommand<HuntItemViewModel> SelectHuntCommand { get; private set; }
        private async Task SelectHunt(HuntItemViewModel huntItem)
        {
            // Hunt details gets a filter holding only the currency, not the outfitter filter used
            // for search.
            var huntDetailsRequest = new HuntDetailsViewRequest(huntItem.Hunt, GetDefaultHuntsFilter());
            await NavigationService.Navigate<HuntDetailsViewModel, HuntDetailsViewRequest>(huntDetailsRequest);
        }

        public IMvxAsyncCommand<ReviewImageViewRequest> ViewReviewBigImageCommand { get; private set; }
        private async Task ViewReviewBigImage(ReviewImageViewRequest request)
        {
            // The gallery holds every trophy photo of the tapped review and opens at the tapped
            // image's URL.
            var mediaGalleryRequest = new MediaGalleryViewRequest(
                request.OutfitterReview.TrophyPhotos.Select(x => x.ImageUrl).ToList(),
                request.ImageUrl);
            await NavigationService.Navigate<MediaGalleryViewModel, MediaGalleryViewRequest>(mediaGalleryRequest);
        }

        public IMvxAsyncCommand<HuntMediaViewRequest> ViewHuntMediaCommand { get; private set; }
        private async Task ViewHuntMedia(HuntMediaViewRequest mediaRequest)
        {
            // Missing videos or photos become empty lists. Videos come first, so MediaIndex counts
            // across videos and then photos: with 2 videos and 3 photos, index 2 is the first
            // photo.
            var huntVideos = mediaRequest.Hunt.Videos ?? new List<VideoDto>();
            var huntImages = await _huntsService.GetHuntPhotos(mediaRequest.Hunt.Id) ?? new List<string>();
            var huntMedia = huntVideos.Select(x => new MediaGalleryItem(x)).Concat(huntImages.Select(x => new MediaGalleryItem(x))).ToList();
            var startIndex = mediaRequest.MediaIndex;
            var mediaGalleryRequest = new MediaGalleryViewRequest(huntMedia, startIndex);
            await NavigationService.Navigate<MediaGalleryViewModel, MediaGalleryViewRequest>(mediaGalleryRequest);
        }

        public IMvxAsyncCommand<HuntItemViewModel> ToggleHuntFavoriteCommand { get; private set; }
        private async Task ToggleHuntFavorite(HuntItemViewModel hunt)
        {
            // The current state is read from settings rather than the item. The item's own flag is
            // not changed here; OnFavoriteHuntsUpdated refreshes flags when a
            // FavoriteHuntsUpdatedEvent arrives.
            if (HuntIsFavorite(hunt.Hunt.Id))
                await _huntsService.RemoveHuntsFromFavorites([hunt.Hunt.Id]);
            else
                await _huntsService.AddHuntToFavorites(hunt.Hunt.Id);
        }

        private async Task UpdateOutfitterInfo()
        {
            // Prices come back in the current currency. The details row is always added once the
            // fetch returns.
            _outfitterDetails = await _outfittersService.GetOutfitterDetails(_outfitterId, _currencyService.CurrentCurrency);
            var detailsItem = new DetailsItemViewModel(_outfitterDetails, AskQuestionCommand, ShowReviewsCommand);
            DetailItems.Add(detailsItem);
            OutfitterDetailsVisible = true;
        }

        private async Task UpdateRatings()
        {
            var ratings = await _outfittersService.GetOutfitterRatings(_outfitterId);
            // A total rating of 0 skips both the "Reviews" header and the ratings row. Review rows
            // from UpdateReviews can still follow without a header.
            if (ratings.TotalRating == 0)
                return;

            // The see-all link is hidden here and the title carries the count: 12 reviews gives
            // "Reviews (12)".
            var reviewsCategoryItem = new CategoryItemViewModel("Reviews", false, _outfitterDetails.ReviewsCount, ShowReviewsCommand);
            var ratingsItem = new RatingsItemViewModel(ratings);
            DetailItems.Add(reviewsCategoryItem);
            DetailItems.Add(ratingsItem);
        }

        private async Task UpdateReviews()
        {
            if (_outfitterDetails.ReviewsCount == 0)
                return;

            // Requests page offset 0 with at most three items: a count of 1 asks for 1, and a
            // count of 10 asks for 3.
            var reviews = await _outfittersService.GetOutfitterReviews(_outfitterId, 0, Min(_defaultReviewsCount, _outfitterDetails.ReviewsCount));
            if (reviews.Items.IsEmpty())
                return;

            // This is a lazy projection; the review rows are created when AddRange enumerates it.
            var reviewItems = reviews.Items.Select(x => new ReviewItemViewModel(x, ViewReviewBigImageCommand));

            // The footer is added whenever at least one review came back, even if that is all of
            // them.
            var seeAllReviewsItem = new SeeAllItemViewModel("Show all reviews", ShowReviewsCommand);
            DetailItems.AddRange(reviewItems);
            DetailItems.Add(seeAllReviewsItem);
        }

        private async Task UpdateHunts()
        {
            if (_outfitterDetails.HuntsCount == 0)
                return;

            // Same capping as reviews: at most three hunts, sorted by closest.
            var hunts = await _huntsService.Search(GetOutfitterHuntsFilter(), 0, Min(_defaultHuntsCount, _outfitterDetails.HuntsCount), SortCategory.Closest);
            if (hunts.Items.IsEmpty())
                return;

            // The see-all link shows only when there are more hunts than the preview holds: 3
            // hunts hides it, 4 shows it.
            var huntsCategoryItem = new CategoryItemViewModel("Top hunts", (_outfitterDetails.HuntsCount > _defaultHuntsCount), ShowHuntsCommand);
            // Each row's favourite flag is taken from settings at the time the row is built.
            var huntItems = hunts.Items?.Select(x => new HuntItemViewModel(x, HuntIsFavorite(x.Id), ViewHuntMediaCommand, ToggleHuntFavoriteCommand));
            DetailItems.Add(huntsCategoryItem);
            DetailItems.AddRange(huntItems);
        }

        private bool HuntIsFavorite(int id)
            => _settingsService.FavoriteHuntIds?.Contains(id) ?? false;

        private HuntSearchFilter GetDefaultHuntsFilter()
            => new HuntSearchFilter { Currency = _currencyService.CurrentCurrency };

        /// <summary>
        /// Limits the search to this outfitter; used for both the preview and the see-all search.
        /// </summary>
        private HuntSearchFilter GetOutfitterHuntsFilter()
            => new HuntSearchFilter
            {
                OutfitterId = _outfitterId,
                Currency = _currencyService.CurrentCurrency
            };

        private void OnFavoriteHuntsUpdated(FavoriteHuntsUpdatedEvent e)
        {
            // Recomputes the flag for every hunt row from settings, so rows stay correct whichever
            // hunt changed.
            foreach (var k in DetailItems.OfType<HuntItemViewModel>())
                k.UpdateFavorite(HuntIsFavorite(k.Hunt.Id));
        }
    }
}

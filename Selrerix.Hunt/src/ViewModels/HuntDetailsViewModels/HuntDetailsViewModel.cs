/*
 * Drives the hunt details page: it fills bindable properties from a hunt and exposes commands that
 * open related pages. Prepare takes a request carrying a search result, full details, or both,
 * plus the search filter. Initialize shows the search-result summary at once and fetches the
 * details through the hunts service when they were not supplied. Two messenger subscriptions, made
 * in the constructor and ended in ViewDestroy, keep the favorite flag current and refetch details
 * after a matching chat message. A delayed timer shows a loading indicator only if the details are
 * still hidden when it fires.
 */
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Domain.Hunts;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Infrastructure;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Mobile.Extensions;
using Humanizer;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Timer=Selrerix.Mobile.Infrastructure.Timer;

namespace Selrerix.Hunt.ViewModels.HuntDetailsViewModels;

	public partial class HuntDetailsViewModel : PageViewModel< HuntDetailsViewRequest>
	{
		/// <summary>
		/// Created on each ViewAppeared and disposed once DetailsVisible becomes true; its callback
		/// is the only place in this class that sets LoadingVisible to true.
		/// </summary>
		private Timer _loadingTimer;
		/// <summary>
		/// Delay passed to Timer.SheduleAction before the loading indicator may appear, so a fast
		/// load never shows it.
		/// </summary>
		private const int _loadingTimerDelay = 700;
		/// <summary>
		/// One-shot request from the view request's ShowReviewsPanel; ScrollToReviews acts on it
		/// once and then clears it.
		/// </summary>
		private bool _scrollToReviews;

		/// <summary>
		/// Both subscription tokens are held so ViewDestroy can dispose them; the handlers run on
		/// the main thread, so they can set bound properties directly.
		/// </summary>
		private readonly MvxSubscriptionToken _favoriteEventToken;
		private readonly MvxSubscriptionToken _messageSentToken;
		private readonly IHuntsService _huntsService;
		private readonly ISettingsService _settingsService;
		private readonly IMvxMessenger _messenger;

		private string _huntName;
		private bool _favorite;
		private bool _packageTour;
		private bool _soldOut;
		private string _staffMemberPhoto;
		private string _outfitterName;
		private string _staffMemberDetails;
		private string _outfitterSpeech;
		private string _description;
		private string _territoryDetails;
		private LocationViewModel _territoryLocation;
		private string _priceTitle;
		private PriceViewModel _price;
		private MinPriceDetailsViewModel _priceDetails;
		private bool _instantBooking;
		private bool _recentlyBooked;
		private bool _onlinePayment;
		private MvxObservableCollection<MediaItemViewModel> _media;
		private HuntStickersViewModel _stickers;
		private LocationViewModel _outfitterLocation;
		private double _averageHuntersRating;
		private int _hunterReviewsCount;
		private bool _hasReviews;
		private CompanyDetailsViewModel _outfitterDetails;
		private DatePeriodViewModel _huntPeriod;
		private DatePeriodViewModel _bestPeriod;
		private TerritoryAttributesViewModel _territoryAttributes;
		private IList<string> _territoryServices;
		private TermsOfPaymentViewModel _termsOfPayment;
		private AccomodationViewModel _accommodation;
		private string _accommodationSuggestion;
		private string _navigationGuidelines;
		private NavigationViewModel _navigation;
		private OtherInfoViewModel _otherInfo;
		private IList<string> _servicesIncludedInPrice;
		private IList<string> _servicesNotIncludedInPrice;
		private IList<string> _wounding;
		private IList<string> _cancellation;
		private ReviewItemViewModel _review1;
		private ReviewItemViewModel _review2;
		private ReviewItemViewModel _review3;
		private GeoLocationViewModel _geoLocation;
		private HuntsCarouselViewModel _moreHunts;
		private bool _calculatePriceCommandEnabled;
		private bool _askQuestionCommandEnabled;
		private bool _detailsVisible;
		private bool _loadingVisible;
		private MvxInteraction _scrollToReviewsInteraction;

		/// <summary>
		/// Subscriptions and commands are set up here, before Prepare runs, so an event can arrive
		/// while HuntId is still 0 and HuntDetails is null; the handlers allow for that.
		/// </summary>
		public HuntDetailsViewModel(IHuntsService huntsService, ISettingsService settingsService, IMvxMessenger messenger)
		{
			_huntsService = huntsService;
			_settingsService = settingsService;
			_messenger = messenger;

			_favoriteEventToken = _messenger.SubscribeOnMainThread<FavoriteHuntsUpdatedEvent>(e => UpdateHuntFavorite(e.FavoriteHuntIds));
			_messageSentToken = _messenger.SubscribeOnMainThread<ChatMessageSentEvent>(e => UpdateHuntDetailsOnMessageSent(e.Chat));

			ViewHuntBigImageCommand = CreateAsyncCommand<MediaItemViewModel>(nameof(ViewHuntBigImageCommand), ViewHuntBigImage);
			ViewReviewBigImageCommand = CreateAsyncCommand<ReviewImageViewRequest>(nameof(ViewHuntBigImageCommand), ViewReviewBigImage);
			ShowReviewsCommand = CreateAsyncCommand(nameof(ShowReviewsCommand), ShowReviews);
			ShowOutfitterProfileCommand = CreateAsyncCommand(nameof(ShowOutfitterProfileCommand), ShowOutfitterProfile);
			AskQuestionCommand = CreateAsyncCommand(nameof(AskQuestionCommand), AskQuestion);
			CalculatePriceCommand = CreateAsyncCommand(nameof(CalculatePriceCommand), CalculatePrice);
			ToggleFavoriteHuntCommand = CreateAsyncCommand(nameof(ToggleFavoriteHuntCommand), ToggleFavoriteHunt);
			ShareHuntCommand = CreateAsyncCommand(nameof(ShareHuntCommand), ShareHunt);
			SelectHuntCommand = CreateAsyncCommand<HuntCarouselItemViewModel>(nameof(SelectHuntCommand), SelectHunt);
			ScrollToReviewsCommand = CreateCommand(nameof(ScrollToReviewsCommand), ScrollToReviews);
		}

		public string HuntName
		{
			get => _huntName;
			set => SetProperty(ref _huntName, value);
		}

		public bool Favorite
		{
			get => _favorite;
			set => SetProperty(ref _favorite, value);
		}

		public bool PackageTour
		{
			get => _packageTour;
			set => SetProperty(ref _packageTour, value);
		}

		public bool SoldOut
		{
			get => _soldOut;
			set => SetProperty(ref _soldOut, value);
		}

		public string StaffMemberPhoto
		{
			get => _staffMemberPhoto;
			set => SetProperty(ref _staffMemberPhoto, value);
		}

		public string OutfitterName
		{
			get => _outfitterName;
			set => SetProperty(ref _outfitterName, value);
		}

		public string StaffMemberDetails
		{
			get => _staffMemberDetails;
			set => SetProperty(ref _staffMemberDetails, value);
		}

		public string OutfitterSpeech
		{
			get => _outfitterSpeech;
			set => SetProperty(ref _outfitterSpeech, value);
		}

		public string Description
		{
			get => _description;
			set => SetProperty(ref _description, value);
		}

		public string TerritoryDetails
		{
			get => _territoryDetails;
			set => SetProperty(ref _territoryDetails, value);
		}

		public LocationViewModel TerritoryLocation
		{
			get => _territoryLocation;
			set => SetProperty(ref _territoryLocation, value);
		}

		public string PriceTitle
		{
			get => _priceTitle;
			set => SetProperty(ref _priceTitle, value);
		}

		public PriceViewModel Price
		{
			get => _price;
			set => SetProperty(ref _price, value);
		}

		public MinPriceDetailsViewModel PriceDetails
		{
			get => _priceDetails;
			set => SetProperty(ref _priceDetails, value);
		}

		public bool InstantBooking
		{
			get => _instantBooking;
			private set => SetProperty(ref _instantBooking, value);
		}

		public bool RecentlyBooked
		{
			get => _recentlyBooked;
			private set => SetProperty(ref _recentlyBooked, value);
		}

		public bool OnlinePayment
		{
			get => _onlinePayment;
			private set => SetProperty(ref _onlinePayment, value);
		}

		public MvxObservableCollection<MediaItemViewModel> Media
		{
			get => _media;
			set => SetProperty(ref _media, value);
		}

		public HuntStickersViewModel Stickers
		{
			get => _stickers;
			set => SetProperty(ref _stickers, value);
		}

		public LocationViewModel OutfitterLocation
		{
			get => _outfitterLocation;
			set => SetProperty(ref _outfitterLocation, value);
		}

		public double AverageHuntersRating
		{
			get => _averageHuntersRating;
			set => SetProperty(ref _averageHuntersRating, value);
		}

		public int HunterReviewsCount
		{
			get => _hunterReviewsCount;
			set => SetProperty(ref _hunterReviewsCount, value);
		}

		public bool HasReviews
		{
			get => _hasReviews;
			set => SetProperty(ref _hasReviews, value);
		}

		public CompanyDetailsViewModel OutfitterDetails
		{
			get => _outfitterDetails;
			set => SetProperty(ref _outfitterDetails, value);
		}

		public DatePeriodViewModel HuntPeriod
		{
			get => _huntPeriod;
			set => SetProperty(ref _huntPeriod, value);
		}

		public DatePeriodViewModel BestPeriod
		{
			get => _bestPeriod;
			set => SetProperty(ref _bestPeriod, value);
		}

		public TerritoryAttributesViewModel TerritoryAttributes
		{
			get => _territoryAttributes;
			set => SetProperty(ref _territoryAttributes, value);
		}

		public IList<string> TerritoryServices
		{
			get => _territoryServices;
			set => SetProperty(ref _territoryServices, value);
		}

		public TermsOfPaymentViewModel TermsOfPayment
		{
			get => _termsOfPayment;
			set => SetProperty(ref _termsOfPayment, value);
		}

		public AccomodationViewModel Accommodation
		{
			get => _accommodation;
			set => SetProperty(ref _accommodation, value);
		}

		public string AccommodationSuggestion
		{
			get => _accommodationSuggestion;
			set => SetProperty(ref _accommodationSuggestion, value);
		}

		public string NavigationGuidelines
		{
			get => _navigationGuidelines;
			set => SetProperty(ref _navigationGuidelines, value);
		}

		public NavigationViewModel Navigation
		{
			get => _navigation;
			set => SetProperty(ref _navigation, value);
		}

		public OtherInfoViewModel OtherInfo
		{
			get => _otherInfo;
			set => SetProperty(ref _otherInfo, value);
		}

		public IList<string> ServicesIncludedInPrice
		{
			get => _servicesIncludedInPrice;
			set => SetProperty(ref _servicesIncludedInPrice, value);
		}

		public IList<string> ServicesNotIncludedInPrice
		{
			get => _servicesNotIncludedInPrice;
			set => SetProperty(ref _servicesNotIncludedInPrice, value);
		}

		public IList<string> Wounding
		{
			get => _wounding;
			set => SetProperty(ref _wounding, value);
		}

		public IList<string> Cancellation
		{
			get => _cancellation;
			set => SetProperty(ref _cancellation, value);
		}

		public ReviewItemViewModel Review1
		{
			get => _review1;
			set => SetProperty(ref _review1, value);
		}

		public ReviewItemViewModel Review2
		{
			get => _review2;
			set => SetProperty(ref _review2, value);
		}

		public ReviewItemViewModel Review3
		{
			get => _review3;
			set => SetProperty(ref _review3, value);
		}

		public GeoLocationViewModel GeoLocation
		{
			get => _geoLocation;
			set => SetProperty(ref _geoLocation, value);
		}

		public HuntsCarouselViewModel MoreHunts
		{
			get => _moreHunts;
			set => SetProperty(ref _moreHunts, value);
		}

		public bool CalculatePriceCommandEnabled
		{
			get => _calculatePriceCommandEnabled;
			set => SetProperty(ref _calculatePriceCommandEnabled, value);
		}

		public bool AskQuestionCommandEnabled
		{
			get => _askQuestionCommandEnabled;
			set => SetProperty(ref _askQuestionCommandEnabled, value);
		}

		public bool DetailsVisible
		{
			get => _detailsVisible;
			// Showing the details cancels the pending loading timer and hides the indicator before
			// the flag changes. If this happens before the timer fires, LoadingVisible never
			// becomes true. Setting false leaves the timer alone.
			set
			{
				if (value)
				{
					DisposeLoadingIndicatorTimer();
					LoadingVisible = false;
				}
				SetProperty(ref _detailsVisible, value);
			}
		}

		public bool LoadingVisible
		{
			get => _loadingVisible;
			set => SetProperty(ref _loadingVisible, value);
		}

		/// <summary>
		/// Created lazily on first read, which is normally the view binding to it; ScrollToReviews
		/// raises through the field, so it does nothing until the view has read this property.
		/// </summary>
		public IMvxInteraction ScrollToReviewsInteraction => _scrollToReviewsInteraction ??= new MvxInteraction();

		internal int HuntId { get; private set; }

		/// <summary>
		/// Null when the page was opened with full details only.
		/// </summary>
		internal HuntSearchResult HuntSearchResult { get; private set; }

		/// <summary>
		/// Null until InitializeHuntDetails finishes, unless the request supplied it; commands that
		/// dereference it need it loaded.
		/// </summary>
		internal HuntDetails HuntDetails { get; private set; }

		/// <summary>
		/// Reused by CalculatePrice, UpdateHunt, SelectHunt and CreateMoreHuntsFilter, all of which
		/// dereference it, so the request must carry a filter.
		/// </summary>
		internal HuntSearchFilter Filter { get; private set; }

		public override void Prepare(HuntDetailsViewRequest parameter)
		{
			base.Prepare(parameter);
			// Full details take precedence for the id; the request must carry at least one of
			// details or search result, or this line throws.
			HuntId = parameter.HuntDetails?.Id ?? parameter.HuntSearchResult.Id;
			HuntSearchResult = parameter.HuntSearchResult;
			HuntDetails = parameter.HuntDetails;
			Filter = parameter.Filter;
			_scrollToReviews = parameter.ShowReviewsPanel;
		}

		public override Task Initialize()
		{
			// Without details, the summary from the search result is bound immediately and the
			// full details are fetched afterwards; UpdateHunt dereferences HuntSearchResult, so it
			// must be present in this branch.
			if (HuntDetails == null)
			{
				UpdateHunt(HuntSearchResult);
				ExceptionGuardedCall(InitializeHuntDetails);
			}
			else
			{
				UpdateHuntDetails(HuntDetails);
			}

			// Favorite state is only looked up for users with the hunter role; others keep
			// Favorite false unless an update event arrives.
			if (AccountService.CurrentUserRoles.ContainsHunterRole())
				ExceptionGuardedCall(InitializeHuntFavorite);
				
			return base.Initialize();
		}

		public override void ViewAppeared()
		{
			base.ViewAppeared();
			// Each appearance schedules a new timer; the indicator appears only if details are
			// still hidden when it fires.
			SheduleLoadingIndicatorTimer();
		}

		public override void ViewDestroy(bool viewFinishing = true)
		{
			base.ViewDestroy(viewFinishing);
			if (!viewFinishing)
				return;
			// Both messenger subscriptions end here. They are created in the constructor, so a
			// view model whose view never finishes keeps receiving events.
			_favoriteEventToken?.Dispose();
			_messageSentToken?.Dispose();
		}

		public IMvxAsyncCommand<MediaItemViewModel> ViewHuntBigImageCommand { get; private set; }
		/// <summary>
		/// The gallery receives the whole Media collection plus the tapped item, so it can open at
		/// that item and page through the rest.
		/// </summary>
		private async Task ViewHuntBigImage(MediaItemViewModel mediaItem)
		{
			var mediaGalleryRequest = new MediaGalleryViewRequest(Media, mediaItem);
			await NavigationService.Navigate<MediaGalleryViewModel, MediaGalleryViewRequest>(mediaGalleryRequest);
		}

		public IMvxAsyncCommand<ReviewImageViewRequest> ViewReviewBigImageCommand { get; private set; }
		private async Task ViewReviewBigImage(ReviewImageViewRequest request)
		{
			// The gallery gets every photo URI of the tapped review as its list and the tapped URL
			// as the starting image.
			var mediaGalleryRequest = new MediaGalleryViewRequest(request.HuntReview.Photos.Select(x => x.ImageUri).ToList(), request.ImageUrl);
			await NavigationService.Navigate<MediaGalleryViewModel, MediaGalleryViewRequest>(mediaGalleryRequest);
		}

		public IMvxAsyncCommand ShowReviewsCommand { get; private set; }
		private async Task ShowReviews()
		{
			var reviewsRequest = new HuntReviewsViewRequest(HuntDetails);
			await NavigationService.Navigate<ViewModels.ReviewsViewModels.HuntReviewsViewModel, HuntReviewsViewRequest>(reviewsRequest);
		}

		public IMvxAsyncCommand ShowOutfitterProfileCommand { get; private set; }

		private async Task ShowOutfitterProfile()
		{
			var request = new Models.OutfitterDetailsViewRequest { OutfitterId = HuntDetails.OutfitterId };
			await NavigationService.Navigate<OutfitterProfileViewModels.OutfitterDetailsViewModel, OutfitterDetailsViewRequest>(request);
		}

		public IMvxAsyncCommand AskQuestionCommand { get; private set; }

		/// <summary>
		/// Requires sign-in first; a user who declines or fails sign-in gets no message here.
		/// Signed-in non-hunters see an error instead of the chat.
		/// </summary>
		private async Task AskQuestion()
		{
			var loggedIn = await EnsureUserAuthenticated();
			if (!loggedIn)
				return;

			if (AccountService.CurrentUserRoles.ContainsHunterRole())
			{
				var request = new ChatDetailsViewRequest(Chat.ChatWithOutfitterForHunt(HuntDetails.Id, HuntDetails.HuntName), true);
				await NavigationService.Navigate<ChatViewModels.ChatDetailsViewModel, ChatDetailsViewRequest>(request);
			}
			else
			{
				UserInteraction.ShowError("Sorry, option is available only for hunters");
			}
		}

		public IMvxAsyncCommand CalculatePriceCommand { get; private set; }

		private async Task CalculatePrice()
		{
			// Without a filter start date the calculator opens with no arrival or departure. With
			// one, HuntUtils.GetValidPeriod fits the filter dates to the hunt's allowed duration
			// range and season, and the returned pair becomes the dates.
			var isFilterPeriodSet = Filter.From != null;
			DateTime? periodStart = null;
			DateTime? periodEnd = null;
			if (isFilterPeriodSet)
			{
				var period = HuntUtils.GetValidPeriod(Filter.From, Filter.To, HuntDetails.HuntDurationMinDays, HuntDetails.HuntDurationMaxDays, HuntDetails.HuntPeriodStartDate, HuntDetails.HuntPeriodEndDate);
				periodStart = period.Item1;
				periodEnd = period.Item2;
			}

			// Counts fall back to the hunt's minimums when the filter has none. Species are
			// ordered if they have a minimum quota or are named in the filter. A flexible species
			// gets the smaller of MinQuota and MaxQuota, so MinQuota 0 and MaxQuota 3 gives 0. A
			// fixed one gets at least 1, so a filter-chosen species with MinQuota 0 gives 1, and
			// MinQuota 2 gives 2.
			var bookingParameters = new BookingParameters
			{
				HuntId = HuntDetails.Id,
				Currency = HuntDetails.Currency,
				ArrivalDate = periodStart,
				DepartureDate = periodEnd,
				HuntersCount = Filter.HuntersCount ?? HuntDetails.NumberOfHuntersMin,
				GuestsCount = Filter.GuestsCount ?? HuntDetails.NumberOfGuestsMin,
				NumberOfPackages = HuntDetails.NumberOfPackagesMin,
				SelectedAccommodationId = HuntDetails.Accommodation?.FirstOrDefault()?.Id,
				SpeciesOrder = HuntDetails.Species
					.Where(animal => animal.MinQuota > 0 || Filter.ContainsAnimal(animal.Name))
					.Select(animal => new SpeciesOrder
					{
						TourSpeciesId = animal.Id,
						Count = animal.FlexibleQuota
							? Math.Min(animal.MinQuota, animal.MaxQuota)
							: Math.Max(animal.MinQuota, 1)
					})
					.ToList()
			};

			var request = new HuntPriceCalculatorViewRequest(HuntDetails, bookingParameters);
			await NavigationService.Navigate<HuntPriceCalculatorViewModels.HuntPriceCalculatorViewModel, HuntPriceCalculatorViewRequest>(request);
		}

		public IMvxAsyncCommand ToggleFavoriteHuntCommand { get; private set; }

		/// <summary>
		/// Favorite is not changed here; within this class it is updated by the
		/// FavoriteHuntsUpdatedEvent subscription and by InitializeHuntFavorite. The current value
		/// of _favorite decides whether to remove or add.
		/// </summary>
		private async Task ToggleFavoriteHunt()
		{
			var loggedIn = await EnsureUserAuthenticated();
			if (!loggedIn)
				return;

			if (AccountService.CurrentUserRoles.ContainsHunterRole())
			{
				if (_favorite)
					await _huntsService.RemoveHuntsFromFavorites(new[] { HuntId });
				else
					await _huntsService.AddHuntToFavorites(HuntId);
			}
			else
			{
				UserInteraction.ShowError("Sorry, option is available only for hunters");
			}
		}

		public IMvxAsyncCommand ShareHuntCommand { get; private set; }

		private async Task ShareHunt()
		{
			// Sharing needs the web URL from the full details, so the command does nothing while
			// only the search result is loaded.
			if (HuntDetails == null)
				return;

			await UserInteraction.ShareUri(HuntDetails.WebUrl, HuntDetails.HuntName);
		}

		public IMvxAsyncCommand<HuntCarouselItemViewModel> SelectHuntCommand { get; private set; }

		private async Task SelectHunt(HuntCarouselItemViewModel huntItem)
		{
			// Opens another instance of this view model for the chosen carousel hunt, carrying the
			// current filter so prices and species stay consistent.
			var huntDetailsRequest = new HuntDetailsViewRequest(huntItem.Hunt, Filter);
			await NavigationService.Navigate<HuntDetailsViewModel, HuntDetailsViewRequest>(huntDetailsRequest);
		}

		public IMvxCommand ScrollToReviewsCommand { get; private set; }

		/// <summary>
		/// Acts only on the first call after Prepare asked for the reviews panel; later calls
		/// return early. The flag is cleared even when no interaction exists yet, so the scroll is
		/// then lost.
		/// </summary>
		private void ScrollToReviews()
		{
			if (!_scrollToReviews)
				return;

			_scrollToReviewsInteraction?.Raise();
			_scrollToReviews = false;
		}
		
		/// <summary>
		/// The locally stored favorite ids give an immediate value; the service answer then
		/// overwrites it.
		/// </summary>
		private async Task InitializeHuntFavorite()
		{
			UpdateHuntFavorite(_settingsService.FavoriteHuntIds);
			Favorite = await _huntsService.GetHuntIsFavorite(HuntId);
		}

		/// <summary>
		/// Stores the fetched details before binding them, so commands that read HuntDetails work
		/// once this completes.
		/// </summary>
		private async Task InitializeHuntDetails()
		{
			HuntDetails = await _huntsService.GetDetails(HuntId, Filter);
			UpdateHuntDetails(HuntDetails);
		}

		/// <summary>
		/// Binds the fields available from a search result so the page shows a summary before
		/// details arrive.
		/// </summary>
		private void UpdateHunt(HuntSearchResult hunt)
		{
			HuntName = hunt.Name;
			TerritoryLocation = new LocationViewModel(hunt.Country, hunt.CountryRegion);
			PackageTour = hunt.PackageTour;
			PriceTitle = hunt.TourPriceType.Humanize();
			Price = new PriceViewModel(hunt.Currency, hunt.PriceFrom, hunt.PriceFromWithoutDiscount, false);
			// The price-details species are the hunt's species that also appear in the filter; a
			// null list on either side yields an empty list. Hunt species Elk and Moose with
			// filter species Moose give just Moose.
			PriceDetails = new MinPriceDetailsViewModel(hunt.Duration, hunt.HuntersCount, hunt.GuestsCount, hunt.Species?.Intersect(Filter.Species ?? new List<string>()).ToList() ?? new List<string>());
			InstantBooking = hunt.InstantlyBookable;
			RecentlyBooked = hunt.RecentlyBooked;
			OnlinePayment = hunt.OnlinePaymentsEnabled;
			SoldOut = hunt.SoldOut;
			// The meat-hunt sticker is set when the hunt's methods include the MeatHunt flag,
			// even alongside other methods.
			Stickers = new HuntStickersViewModel(hunt.PremiumHunt, hunt.TourType.HasFlag(HuntingMethods.MeatHunt), hunt.CancellationHunt, hunt.HasTourPriceDiscount, hunt.HasDailyRateDiscount, hunt.HasTrophyFeeDiscount, hunt.IsSeasonSpecial);
		}

		/// <summary>
		/// A null id array counts as not favorite.
		/// </summary>
		private void UpdateHuntFavorite(int[] favoriteHunts)
		{
			Favorite = favoriteHunts != null && favoriteHunts.Any(x => x == HuntId);
		}

		/// <summary>
		/// Ignored until details are loaded. The details are refetched only when the chat's
		/// question page URL equals this hunt's web URL, ignoring case, and the outfitter name is
		/// empty; a null question page URL never matches.
		/// </summary>
		private void UpdateHuntDetailsOnMessageSent(Chat chat)
		{
			if (HuntDetails == null)
				return;

			var singleHuntChat = chat.QuestionPageUrl?.Equals(HuntDetails.WebUrl, StringComparison.InvariantCultureIgnoreCase) ?? false;
			var outfitterHidden = HuntDetails.OutfitterName.IsEmpty();

			if (singleHuntChat && outfitterHidden)
				ExceptionGuardedCall(InitializeHuntDetails);
		}

		private void SheduleLoadingIndicatorTimer()
		{
			// The callback reads DetailsVisible when it fires, not when scheduled.
			_loadingTimer = Timer.SheduleAction(() => LoadingVisible = !DetailsVisible, _loadingTimerDelay);
		}

		private void DisposeLoadingIndicatorTimer()
		{
			// Nulling the field makes a second call a no-op.
			_loadingTimer?.Dispose();
			_loadingTimer = null;
		}		

		/// <summary>
		/// Limits the search to this hunt's outfitter and keeps only the currency from the current
		/// filter; dereferences both HuntDetails and Filter.
		/// </summary>
		private HuntSearchFilter CreateMoreHuntsFilter()
		{
			return new HuntSearchFilter
			{
				OutfitterId = HuntDetails.OutfitterId,
				Currency = Filter.Currency
			};
		}
	}

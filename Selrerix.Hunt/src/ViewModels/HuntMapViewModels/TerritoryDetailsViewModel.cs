/*
 * Shows one map territory's details and the hunts offered there, and lets the user open a hunt,
 * ask the outfitter a question, browse hunt media or toggle favorites. Prepare must run first: it
 * stores the map marker and a filter narrowed to that territory, and later steps read both.
 * Initialize fills the display properties from the marker at once and then loads the hunts.
 * Favorite flags come from the settings service, and a FavoriteHuntsUpdatedEvent refreshes them on
 * the listed items without reloading the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selrerix.EnumHelpers;
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Dto.Videos;
using Selrerix.Hunt.Infrastructure;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.ChatViewModels;
using Selrerix.Hunt.ViewModels.HuntDetailsViewModels;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Humanizer;
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.ViewModels.HuntMapViewModels;

public class TerritoryDetailsViewModel : PageViewModel<TerritoryDetailsViewRequest>
{
    public MvxObservableCollection<HuntItemViewModel> Hunts { get; } = new();

    private HuntMapMarker _mapMarker;
    /// <summary>
    /// Reused both for the hunt search and as the filter passed on to hunt details, so it carries
    /// this territory's id.
    /// </summary>
    private HuntSearchFilter _filter;
    private readonly IHuntsService _huntsService;
    private readonly ISettingsService _settingsService;
    /// <summary>
    /// Subscribed through the base class Messenger in the constructor, before Prepare has supplied
    /// any marker data.
    /// </summary>
    private readonly MvxSubscriptionToken _favoriteHuntsEventToken;
    private string _photoUrl;
    private string _territorySize;
    private string _fenceType;
    private string _species;
    private string _price;
    private string _stuffPhoto;
    private string _stuffName;
    private double _averageHuntersRating;
    private string _reviewsCount;
    private bool _hasReviews;
    private bool _isUpdatingHunts;

    public TerritoryDetailsViewModel(IHuntsService huntsService, ISettingsService settingsService)
    {
        _huntsService = huntsService;
        _settingsService = settingsService;
        _favoriteHuntsEventToken = Messenger.SubscribeOnMainThread<FavoriteHuntsUpdatedEvent>(OnFavoriteHuntsUpdated);
        
        SelectHuntCommand = CreateAsyncCommand<HuntItemViewModel>(SelectHunt);
        AskQuestionCommand = CreateAsyncCommand(AskQuestion);
        ViewHuntMediaCommand = CreateLongOperationCommand<HuntMediaViewRequest>(ViewHuntMedia, "Please wait...");
        ToggleHuntFavoriteCommand = CreateAsyncCommand<HuntItemViewModel>(ToggleHuntFavorite);
    }

    public string PhotoUrl
    {
        get => _photoUrl;
        private set => SetProperty(ref _photoUrl, value);
    }

    public string TerritorySize
    {
        get => _territorySize;
        private set => SetProperty(ref _territorySize, value);
    }

    public string FenceType
    {
        get => _fenceType;
        private set => SetProperty(ref _fenceType, value);
    }

    public string Species
    {
        get => _species;
        private set => SetProperty(ref _species, value);
    }

    public string Price
    {
        get => _price;
        private set => SetProperty(ref _price, value);
    }

    public string StuffPhoto
    {
        get => _stuffPhoto;
        private set => SetProperty(ref _stuffPhoto, value);
    }

    public string StuffName
    {
        get => _stuffName;
        private set => SetProperty(ref _stuffName, value);
    }

    public double AverageHuntersRating
    {
        get => _averageHuntersRating;
        set => SetProperty(ref _averageHuntersRating, value);
    }

    public string ReviewsCount
    {
        get => _reviewsCount;
        set => SetProperty(ref _reviewsCount, value);
    }

    public bool HasReviews
    {
        get => _hasReviews;
        set => SetProperty(ref _hasReviews, value);
    }

    public bool IsUpdatingHunts
    {
        get => _isUpdatingHunts;
        set => SetProperty(ref _isUpdatingHunts, value);
    }

    public override void Prepare(TerritoryDetailsViewRequest parameter)
    {
        base.Prepare(parameter);

        _mapMarker = parameter.MapMarker;
        _filter = parameter.Filter;
        // Narrows the search in UpdateHunts to this territory; _filter is then also handed to the
        // details screen in SelectHunt.
        _filter.TerritoryId = _mapMarker.Id;
    }
    
    public override Task Initialize()
    {
        // Runs synchronously from the marker data, so the header fills in while the hunt search is
        // still pending.
        UpdateTerritoryDetails();
        ExceptionGuardedCall(UpdateHunts);
        
        return base.Initialize();
    }

    public override void ViewDestroy(bool viewFinishing = true)
    {
        base.ViewDestroy(viewFinishing);
        if (!viewFinishing)
            return;

        // Without this, the finished screen would keep receiving favorite events.
        _favoriteHuntsEventToken?.Dispose();
    }

    public IMvxAsyncCommand<HuntItemViewModel> SelectHuntCommand { get; private set; }

    private async Task SelectHunt(HuntItemViewModel hunt)
    {
        var huntDetailsRequest = new HuntDetailsViewRequest(hunt.Hunt, _filter);
        await NavigationService.Navigate<HuntDetailsViewModel, HuntDetailsViewRequest>(huntDetailsRequest);
    }
    
    public IMvxAsyncCommand AskQuestionCommand { get; private set; }

    /// <summary>
    /// Stops quietly if the user does not end up signed in. Only users with a hunter role get a
    /// chat with the territory's staff member; everyone else sees an error message.
    /// </summary>
    private async Task AskQuestion()
    {
        var loggedIn = await EnsureUserAuthenticated();
        if (!loggedIn)
            return;
        
        if (AccountService.CurrentUserRoles.ContainsHunterRole())
        {
            var request = new ChatDetailsViewRequest(Chat.ChatWithOutfitterForTerritory(_mapMarker.Id, _mapMarker.StaffMember), true);
            await NavigationService.Navigate<ChatDetailsViewModel, ChatDetailsViewRequest>(request);
        }
        else
        {
            UserInteraction.ShowError("Sorry, option is available only for hunters");
        }
    }
    
    public IMvxAsyncCommand<HuntMediaViewRequest> ViewHuntMediaCommand { get; private set; }

    /// <summary>
    /// Videos come before photos in the gallery, so MediaIndex counts across both lists. For
    /// example, with 1 video and 2 photos, index 1 opens the first photo. A null video list or
    /// photo result counts as empty.
    /// </summary>
    private async Task ViewHuntMedia(HuntMediaViewRequest mediaRequest)
    {
        var huntVideos = mediaRequest.Hunt.Videos ?? new List<VideoDto>();
        var huntImages = await _huntsService.GetHuntPhotos(mediaRequest.Hunt.Id) ?? new List<string>();
        var huntMedia = 
            huntVideos.Select(x => new MediaGalleryItem(x))
            .Concat(huntImages.Select(x => new MediaGalleryItem(x)))
            .ToList();
        var startIndex = mediaRequest.MediaIndex;
        var mediaGalleryRequest = new MediaGalleryViewRequest(huntMedia, startIndex);

        await NavigationService.Navigate<MediaGalleryViewModel, MediaGalleryViewRequest>(mediaGalleryRequest);
    }
    
    public IMvxAsyncCommand<HuntItemViewModel> ToggleHuntFavoriteCommand { get; private set; }

    /// <summary>
    /// Chooses add or remove from the saved favorite ids, not from the item's own flag. The item
    /// itself is not changed here; its flag changes when OnFavoriteHuntsUpdated runs.
    /// </summary>
    private async Task ToggleHuntFavorite(HuntItemViewModel hunt)
    {
        if (HuntIsFavorite(hunt.Hunt.Id))
            await _huntsService.RemoveHuntsFromFavorites(new[] { hunt.Hunt.Id });
        else
            await _huntsService.AddHuntToFavorites(hunt.Hunt.Id);
    }
    
    private void UpdateTerritoryDetails()
    {
        PhotoUrl = _mapMarker.ImageUrl;
        TerritorySize = _mapMarker.Size;
        FenceType = _mapMarker.FenceType.Humanize();
        // Species names are joined with commas, e.g. "Elk, Deer"; an empty species list gives an
        // empty string.
        Species = string.Join(", ", _mapMarker.Species);
        // Formats the currency's display name, then the minimum price as a whole number with group
        // separators for the current culture, e.g. 12500 becomes "12,500" under an English
        // culture.
        Price = $"{_filter.Currency.DisplayName()} {_mapMarker.MinPrice:N0}";
        StuffPhoto = _mapMarker.PhotoUrl;
        StuffName = _mapMarker.StaffMember;
        AverageHuntersRating = _mapMarker.Rating;
        // Humanizer pluralizes the word: 1 gives "1 review" and 3 gives "3 reviews", while zero or
        // less shows "No reviews".
        ReviewsCount =  _mapMarker.ReviewsCount > 0 ? "review".ToQuantity(_mapMarker.ReviewsCount) : "No reviews";
        HasReviews = _mapMarker.ReviewsCount > 0;
    }

    private async Task UpdateHunts()
    {
        IsUpdatingHunts = true;
        try
        {
            // Searches with the territory-bound filter, passing 0 and the marker's ToursCount
            // along with relevance sorting.
            var hunts = await _huntsService.Search(_filter, 0, _mapMarker.ToursCount, Domain.Hunts.SortCategory.Relevance);
            // When nothing matches, the existing list is left as it is rather than cleared.
            if (!hunts.NoMatches)
                Hunts.ReplaceWith(hunts.Items.Select(x => new HuntItemViewModel(x, HuntIsFavorite(x.Id), ViewHuntMediaCommand, ToggleHuntFavoriteCommand)));
        }
        finally
        {
            // Cleared in finally, so the loading indicator ends even when the search throws.
            IsUpdatingHunts = false;
        }
    }
    
    /// <summary>
    /// A null id set counts as no favorites, so every hunt reads as not favorite.
    /// </summary>
    private bool HuntIsFavorite(int id) => _settingsService.FavoriteHuntIds?.Contains(id) == true;

    /// <summary>
    /// Updates only the flags on the current items and makes no service call, so it stays cheap on
    /// each event.
    /// </summary>
    private void OnFavoriteHuntsUpdated(FavoriteHuntsUpdatedEvent e)
    {
        foreach (var hunt in Hunts)
            hunt.UpdateFavorite(HuntIsFavorite(hunt.Hunt.Id));
    }
}

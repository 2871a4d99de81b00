/*
 * Shows the user's favorite hunts, keeps that list current and lets the user open, remove, refresh
 * or browse media for each entry. The list is loaded on Initialize and again each time a
 * FavoriteHuntsUpdatedEvent arrives on the main thread, and both loads replace the whole
 * collection through UpdateFavoriteHunts. Removing a hunt takes it off the screen first and puts
 * it back if the service call fails. The event subscription lives until the view finishes, when
 * its token is disposed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Infrastructure;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.HuntDetailsViewModels;
using Selrerix.Hunt.ViewModels.HuntSearchViewModels;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Mobile.Infrastructure;
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.ViewModels.HuntFavoritesViewModels;

public class HuntFavoritesViewModel : PageViewModel
{
    public MvxObservableCollection<HuntItemViewModel> Hunts { get; } = new();
    
    /// <summary>
    /// Keeps the messenger subscription alive; disposing it in ViewDestroy is what stops further
    /// reloads.
    /// </summary>
    private MvxSubscriptionToken _favoriteEventToken;
    private readonly IHuntsService _huntsService;
    private readonly IMvxMessenger _messenger;
    private bool _isEmpty;
    private bool _isRefreshing;

    public HuntFavoritesViewModel(IHuntsService huntsService, IMvxMessenger messenger)
    {
        _huntsService = huntsService;
        _messenger = messenger;
        // Any favorites change anywhere reloads this list, wrapped so that a failed reload does
        // not escape the event handler.
        _favoriteEventToken = _messenger.SubscribeOnMainThread<FavoriteHuntsUpdatedEvent>(_ => ExceptionGuardedCall(UpdateFavoriteHunts));

        SelectHuntCommand = CreateAsyncCommand<HuntItemViewModel>(SelectHunt);
        DeleteHuntCommand = CreateAsyncCommand<HuntItemViewModel>(DeleteHunt);
        RefreshCommand = CreateAsyncCommand(Refresh);
        SearchHuntsCommand = CreateAsyncCommand(SearchHunts);
        ViewHuntMediaCommand = CreateLongOperationCommand<HuntMediaViewRequest>(ViewHuntMedia, "Please wait...");
    }

    public bool IsEmpty
    {
        get => _isEmpty;
        private set => SetProperty(ref _isEmpty, value);
    }
    
    public bool IsRefreshing
    {
        get => _isRefreshing;
        private set => SetProperty(ref _isRefreshing, value);
    }

    public override Task Initialize()
    {
        ExceptionGuardedCall(UpdateFavoriteHunts);
        
        return base.Initialize();
    }

    public override void ViewDestroy(bool viewFinishing = true)
    {
        base.ViewDestroy(viewFinishing);

        // A view destroyed without finishing keeps its subscription, so the list still reloads if
        // the screen comes back.
        if (viewFinishing)
            _favoriteEventToken.Dispose();
    }
    
    /// <summary>
    /// Rebuilds the whole list from the service result, and every item is marked favorite (true)
    /// because the source is the favorites list itself.
    /// </summary>
    private async Task UpdateFavoriteHunts()
    {
        var hunts = await _huntsService.GetAndSyncFavoriteHunts();
        // IsEmpty is set before the collection is replaced, so bindings see both from the same
        // result.
        IsEmpty = hunts.IsEmpty();
        Hunts.ReplaceWith(hunts.Select(x => new HuntItemViewModel(x, true, ViewHuntMediaCommand, DeleteHuntCommand, DeleteHuntCommand)));
    }
    
    public IMvxAsyncCommand<HuntItemViewModel> SelectHuntCommand { get; private set; }

    private async Task SelectHunt(HuntItemViewModel hunt)
    {
        var huntDetailsRequest = new HuntDetailsViewRequest(hunt.Hunt, HuntSearchFilter.Default);
        await NavigationService.Navigate<HuntDetailsViewModel, HuntDetailsViewRequest>(huntDetailsRequest);
    }
    
    public IMvxAsyncCommand<HuntItemViewModel> DeleteHuntCommand { get; private set; }

    /// <summary>
    /// The item is removed before the service call, so the list updates at once. If the call
    /// throws, the item goes back at its old index: a hunt at index 2 is removed, the call fails,
    /// and it is inserted at 2 again. The exception is swallowed here.
    /// </summary>
    private async Task DeleteHunt(HuntItemViewModel hunt)
    {
        var removeIndex = Hunts.IndexOf(hunt);
        Hunts.Remove(hunt);
        try
        {
            await _huntsService.RemoveHuntsFromFavorites(new[] { hunt.Hunt.Id });
        }
        catch
        {
            Hunts.Insert(removeIndex, hunt);
        }
        finally
        {
            // Runs on both paths, so IsEmpty matches the list whether the removal held or was
            // undone.
            IsEmpty = Hunts.IsEmpty();
        }
    }
    
    public IMvxCommand RefreshCommand { get; private set; }

    private async Task Refresh()
    {
        // The flag is cleared in finally, so a failed reload still ends the refresh indicator.
        IsRefreshing = true;
        try
        {
            await UpdateFavoriteHunts();
        }
        finally
        {
            IsRefreshing = false;
        }
    }
    
    public IMvxAsyncCommand SearchHuntsCommand { get; private set; }

    private async Task SearchHunts()
    {
        await NavigationService.Navigate<SearchHuntsViewModel>(PresentationHelper.ChildPresentaion); 
    }
    
    public IMvxAsyncCommand<HuntMediaViewRequest> ViewHuntMediaCommand { get; private set; }

    /// <summary>
    /// Builds a single gallery with videos first and photos after, so MediaIndex counts across
    /// both. For example, with 2 videos and 3 photos, index 2 opens the first photo. A null video
    /// list or photo result counts as empty.
    /// </summary>
    private async Task ViewHuntMedia(HuntMediaViewRequest mediaRequest)
    {
        var huntVideos = mediaRequest.Hunt.Videos ?? new List<Dto.Videos.VideoDto>();
        var huntImages = await _huntsService.GetHuntPhotos(mediaRequest.Hunt.Id) ?? new List<string>();
        var huntMedia = 
            huntVideos.Select(x => new MediaGalleryItem(x))
                .Concat(huntImages.Select(x => new MediaGalleryItem(x)))
                .ToList();
        var startIndex = mediaRequest.MediaIndex;
        var mediaGalleryRequest = new MediaGalleryViewRequest(huntMedia, startIndex);

        await NavigationService.Navigate<MediaGalleryViewModel, MediaGalleryViewRequest>(mediaGalleryRequest);
    }
}

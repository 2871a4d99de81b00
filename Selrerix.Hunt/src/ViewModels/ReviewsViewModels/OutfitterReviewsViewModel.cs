/*
 * Shows one outfitter's reviews as a paged list loaded from the outfitters service. Prepare stores
 * the outfitter id and review count. Initialize sets the title from that count and starts loading
 * the first page. Each review item gets the shared command that opens its trophy photos in a media
 * gallery.
 */
using MvvmCross.Commands;
using Selrerix.Hunt.Commands.Reviews;
using Selrerix.Hunt.Dto;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Humanizer;

namespace Selrerix.Hunt.ViewModels.ReviewsViewModels;

public class OutfitterReviewsViewModel : PageViewModel<OutfitterReviewsViewRequest>
{
    private int _outfitterId;
    private int _reviewsCount;

    private readonly IOutfittersService _outfittersService;
    private string _title;

    public OutfitterReviewsViewModel(IOutfittersService outfittersService)
    {
        _outfittersService = outfittersService;
        Reviews = new(this, GetReviewsPage);
        ViewReviewBigImageCommand = CreateAsyncCommand<ReviewImageViewRequest>(ViewReviewBigImage);
    }

    public string Title
    {
        get => _title;
        private set => SetProperty(ref _title, value);
    }

    public PagedCollectionViewModel<ReviewItemViewModel> Reviews { get; private set; }

    public override void Prepare(OutfitterReviewsViewRequest parameter)
    {
        base.Prepare(parameter);
        // The id is used by every page request later, so Prepare must run before any loading.
        _outfitterId = parameter.OutfitterId;
        _reviewsCount = parameter.ReviewsCount;
    }

    public override Task Initialize()
    {
        UpdateTitle();
        // Loading is started without being awaited, so Initialize finishes before the reviews
        // arrive.
        ExceptionGuardedCall(() => Reviews.ReloadItemsCommand.ExecuteAsync());
        return base.Initialize();
    }

    public IMvxAsyncCommand<ReviewImageViewRequest> ViewReviewBigImageCommand { get; private set; }

    private async Task ViewReviewBigImage(ReviewImageViewRequest request)
    {
        // The gallery gets all trophy photo URLs of the review plus the tapped one, presumably so
        // it can open at that image.
        var mediaGalleryRequest = new MediaGalleryViewRequest(
            request.OutfitterReview.TrophyPhotos.Select(x => x.ImageUrl).ToList(),
            request.ImageUrl);
        await NavigationService.Navigate<MediaGalleryViewModel, MediaGalleryViewRequest>(mediaGalleryRequest);
    }

    private void UpdateTitle()
    {
        // The title uses the count passed in with the request, not the number of loaded items.
        // Humanizer gives "1 review" for 1 and "3 reviews" for 3.
        Title = "review".ToQuantity(_reviewsCount);
    }

    private async Task<PageCollectionResponse<ReviewItemViewModel>> GetReviewsPage(int pageIndex, int pageSize)
    {
        var reviewsPage = await _outfittersService.GetOutfitterReviews(_outfitterId, pageIndex, pageSize);
        // Wraps the service page into items that share ViewReviewBigImageCommand, so each item's
        // image tap goes through this view model.
        return PageCollectionResponse<ReviewItemViewModel>.FromPagedResponse(
            reviewsPage,
            review => new ReviewItemViewModel(review, ViewReviewBigImageCommand));
    }
}

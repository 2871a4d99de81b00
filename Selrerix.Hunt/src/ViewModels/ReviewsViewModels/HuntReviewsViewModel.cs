/*
 * Shows a hunt's reviews in two passes. Prepare stores the passed HuntDetails and sets a
 * pluralized title from its review count. Initialize first fills Reviews from the reviews already
 * inside those details, then hands the server fetch to ExceptionGuardedCall, which appends only
 * reviews whose Id is not yet listed. Each item gets the shared ViewBigImageCommand, which opens a
 * gallery of that review's photos. Prepare has to run before Initialize, because Initialize reads
 * HuntDetails.
 */
using MvvmCross.Commands;
using System.Collections.Generic;
using System.Threading.Tasks;
using Selrerix.ExternalTypeExtensions;
using Humanizer;
using System.Linq;
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Api.Models.Reviews;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.SharedViewModels;

namespace Selrerix.Hunt.ViewModels.ReviewsViewModels
{
    public class HuntReviewsViewModel : PageViewModel<HuntReviewsViewRequest>
    {
        private readonly IHuntsService _huntsService;

        private string _title;

        public MvvmCross.ViewModels.MvxObservableCollection<ReviewItemViewModel> Reviews { get; } = new MvvmCross.ViewModels.MvxObservableCollection<ReviewItemViewModel>();

        public HuntReviewsViewModel(IHuntsService huntsService)
        {
            _huntsService = huntsService;
            ViewBigImageCommand = CreateAsyncCommand<ReviewImageViewRequest>(ViewBigImage);
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        internal HuntDetails HuntDetails { get; private set; }

        public override void Prepare(HuntReviewsViewRequest parameter)
        {
            base.Prepare(parameter);

            HuntDetails = parameter.HuntDetails;
            // Humanizer's ToQuantity puts the count in front of the word and pluralizes it. For
            // example, 1 gives "1 review" and 3 gives "3 reviews".
            Title = "review".ToQuantity(parameter.HuntDetails.HunterReviewsCount);
        }

        public override Task Initialize()
        {
            UpdateReviews(HuntDetails.Reviews);

            ExceptionGuardedCall(InitializeReviews);
            
            return base.Initialize();
        }

        private async Task InitializeReviews()
        {
            var allReviews = await _huntsService.GetHuntReviews(HuntDetails.Id);
            UpdateReviews(allReviews);
        }

        private void UpdateReviews(IList<Review> reviews)
        {
            // Empty input leaves the list as it is, so an empty server reply never clears the
            // reviews taken from the details.
            if (reviews.IsEmpty())
                return;

            // The projection is lazy, so the item view models are created only when a later step
            // enumerates it.
            var reviewViewModels = reviews.Select(x => new ReviewItemViewModel(x, ViewBigImageCommand));

            if (Reviews.IsEmpty())
            {
                Reviews.ReplaceWith(reviewViewModels);
            }
            else
            {
                // Matching is by review Id. If the details held reviews 1 and 2 and the server
                // returns 1, 2 and 3, only 3 is appended after the existing items, keeping their
                // order.
                var newReviews = reviewViewModels.Where(x => !Reviews.Any(y => y.HuntReview.Id == x.HuntReview.Id));

                if (!newReviews.IsEmpty())
                    Reviews.AddRange(newReviews);
            }
        }

        public IMvxAsyncCommand<ReviewImageViewRequest> ViewBigImageCommand { get; private set; }

        private async Task ViewBigImage(ReviewImageViewRequest request)
        {
            // The gallery gets every photo URI of the tapped review, plus the URL of the image
            // that was tapped.
            var mediaGalleryRequest = new MediaGalleryViewRequest(request.HuntReview.Photos.Select(x => x.ImageUri).ToList(), request.ImageUrl);
            await NavigationService.Navigate<SharedViewModels.MediaGalleryViewModel, MediaGalleryViewRequest>(mediaGalleryRequest);
        }
    }
}

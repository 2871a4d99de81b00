/*
 * Turns one review, from either of two source shapes, into bindable display values for a review
 * list item, and opens a full-size photo on request. Each constructor copies fields from its
 * source, substitutes a placeholder for an empty reviewer name, flattens tags to strings, and
 * exposes at most three photo URLs plus a "+N" label for the rest. It also keeps the source object
 * in HuntReview or OutfitterReview. ImageCommand routes a tapped photo index through ShowBigImage,
 * which pairs the URL with the kept source and hands it to the command the caller passed in.
 */
using System;
using System.ComponentModel.Design;
using System.Linq;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Api.Models;
using Selrerix.Hunt.Api.Models.Reviews;
using Selrerix.Hunt.Domain.Review;
using Selrerix.Hunt.Dto.Reviews;
using Selrerix.Hunt.Models;
using Humanizer;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.SharedViewModels;

public class ReviewItemViewModel : ItemViewModel
{
    /// <summary>
    /// Supplied by the list's owner; ShowBigImage only builds the request and delegates the actual
    /// display to this command.
    /// </summary>
    private readonly IMvxAsyncCommand<ReviewImageViewRequest> _showBigImageCommand;
    private DateTime? _date;
    private string? _avatarUrl;
    private string? _name;
    private string? _location;
    private string? _rating;
    private bool _verified;
    private string? _reviewTitle;
    private string? _advantages;
    private string? _disadvantages;
    private string? _photo1Url;
    private string? _photo2Url;
    private string? _photo3Url;
    private bool _hasPhotos;
    private string? _unshownPhotosCount;
    private bool _hasComment;
    private string? _outfitterAvatarUrl;
    private string? _outfitterName;
    private string? _outfitterComment;

    /// <summary>
    /// Builds the item from an API review model; afterwards HuntReview is set and OutfitterReview
    /// stays null, which ShowBigImage relies on to pick the request source.
    /// </summary>
    public ReviewItemViewModel(Api.Models.Reviews.Review review, IMvxAsyncCommand<ReviewImageViewRequest> showBigImageCommand)
    {
        Date = review.ReviewDate;
        AvatarUrl = review.ReviewerPhotoUrl;
        // An empty reviewer name is replaced by a fixed placeholder label.
        Name = review.ReviewerName.IsEmpty() ? "Anonymous review" : review.ReviewerName;
        Location = review.ReviewerLocation;
        Rating = review.Rating;
        Verified = review.IsVerifiedReview;
        ReviewTitle = review.ReviewHeadline;
        Advantages = review.WhatILiked;
        Disadvantages = review.WhatIDidntLike;
        // A null tag list becomes an empty collection, so Tags is not null after this constructor.
        Tags = new MvxObservableCollection<string>(review.OutfitterTags ?? Array.Empty<string>());
        HasPhotos = !review.Photos.IsEmpty();
        // Each of these three lines sets a URL only when enough photos exist: with two photos
        // Photo3Url stays null, and a null Photos list leaves all three null because the lifted
        // comparison is false.
        if (review.Photos?.Count() >= 1) Photo1Url = review.Photos.ElementAt(0).ImageUri;
        if (review.Photos?.Count() >= 2) Photo2Url = review.Photos.ElementAt(1).ImageUri;
        if (review.Photos?.Count() >= 3) Photo3Url = review.Photos.ElementAt(2).ImageUri;
        HasComment = !review.OutfitterComment.IsEmpty();
        // Only the first three photos get their own slot, so the remainder is shown as a count: 5
        // photos give "+2", while 3 or fewer, or a null list, give an empty string.
        UnshownPhotosCount = review.Photos?.Count > 3 ? $"+{review.Photos.Count() - 3}" : string.Empty;
        OutfitterAvatarUrl = review.OutfitterPhotoUrl;
        OutfitterName = review.OutfitterName;
        OutfitterComment = review.OutfitterComment;

        ImageCommand = new MvxAsyncCommand<int>(ShowBigImage);

        _showBigImageCommand = showBigImageCommand;
        HuntReview = review;
    }

    /// <summary>
    /// Builds the item from a ReviewDto; here OutfitterReview is set and HuntReview stays null.
    /// </summary>
    public ReviewItemViewModel(ReviewDto review, IMvxAsyncCommand<ReviewImageViewRequest> showBigImageCommand)
    {
        Date = review.ReviewDate;
        AvatarUrl = review.Customer?.PhotoUrl;
        // If Customer itself is null, the comparison with true is false, so Name ends up null
        // rather than the placeholder; only an empty name on an existing customer gets the
        // placeholder.
        Name = review.Customer?.Name.IsEmpty() == true ? "Anonymous review" : review.Customer?.Name;
        Location = review.Country;
        // Formats with one decimal place in the current culture, so a rating of 4 becomes "4.0".
        Rating = review.TotalRating.ToString("N1");
        Verified = review.IsVerifiedReview;
        ReviewTitle = review.ReviewHeadline;
        Advantages = review.WhatILiked;
        Disadvantages = review.WhatIDidntLike;
        // The flags value is expanded into one humanized string for each value from the helper
        // that HasFlag reports as set; a null flags value gives an empty collection.
        Tags =
            review.OutfitterTags is null
                ? new()
                : new MvxObservableCollection<string>(EnumHelpers.Enum<QualityTags>.GetValues()
                    .Where(x => review.OutfitterTags.Value.HasFlag(x)).Select(x => x.Humanize()));
        HasPhotos = !review.TrophyPhotos.IsEmpty();
        if (review.TrophyPhotos?.Count() >= 1) Photo1Url = review.TrophyPhotos.ElementAt(0).ImageUrl;
        if (review.TrophyPhotos?.Count() >= 2) Photo2Url = review.TrophyPhotos.ElementAt(1).ImageUrl;
        if (review.TrophyPhotos?.Count() >= 3) Photo3Url = review.TrophyPhotos.ElementAt(2).ImageUrl;
        HasComment = !review.OutfitterComment.IsEmpty();
        UnshownPhotosCount = review.TrophyPhotos?.Count > 3 ? $"+{review.TrophyPhotos.Count() - 3}" : string.Empty;
        OutfitterAvatarUrl = review.Outfitter.PhotoUrl;
        OutfitterName = review.Outfitter.Name;
        OutfitterComment = review.OutfitterComment;

        ImageCommand = new MvxAsyncCommand<int>(ShowBigImage);

        _showBigImageCommand = showBigImageCommand;
        OutfitterReview = review;
    }

    public DateTime? Date
    {
        get => _date;
        private set => SetProperty(ref _date, value);
    }

    public string? AvatarUrl
    {
        get => _avatarUrl;
        private set => SetProperty(ref _avatarUrl, value);
    }

    public string? Name
    {
        get => _name;
        private set => SetProperty(ref _name, value);
    }

    public string? Location
    {
        get => _location;
        private set => SetProperty(ref _location, value);
    }

    public string? Rating
    {
        get => _rating;
        private set => SetProperty(ref _rating, value);
    }

    public bool Verified
    {
        get => _verified;
        private set => SetProperty(ref _verified, value);
    }

    public string? ReviewTitle
    {
        get => _reviewTitle;
        private set => SetProperty(ref _reviewTitle, value);
    }

    public string? Advantages
    {
        get => _advantages;
        private set => SetProperty(ref _advantages, value);
    }

    public string? Disadvantages
    {
        get => _disadvantages;
        private set => SetProperty(ref _disadvantages, value);
    }

    public MvxObservableCollection<string>? Tags { get; private set; }

    public string? Photo1Url
    {
        get => _photo1Url;
        private set => SetProperty(ref _photo1Url, value);
    }
    public string? Photo2Url
    {
        get => _photo2Url;
        private set => SetProperty(ref _photo2Url, value);
    }
    public string? Photo3Url
    {
        get => _photo3Url;
        private set => SetProperty(ref _photo3Url, value);
    }

    public bool HasPhotos
    {
        get => _hasPhotos;
        private set => SetProperty(ref _hasPhotos, value);
    }

    public string? UnshownPhotosCount
    {
        get => _unshownPhotosCount;
        private set => SetProperty(ref _unshownPhotosCount, value);
    }

    public bool HasComment
    {
        get => _hasComment;
        private set => SetProperty(ref _hasComment, value);
    }

    public string? OutfitterAvatarUrl
    {
        get => _outfitterAvatarUrl;
        private set => SetProperty(ref _outfitterAvatarUrl, value);
    }

    public string? OutfitterName
    {
        get => _outfitterName;
        private set => SetProperty(ref _outfitterName, value);
    }

    public string? OutfitterComment
    {
        get => _outfitterComment;
        private set => SetProperty(ref _outfitterComment, value);
    }

    internal Api.Models.Reviews.Review? HuntReview { get; private set; }

    internal ReviewDto? OutfitterReview { get; private set; }

    public IMvxAsyncCommand<int> ImageCommand { get; private set; }

    /// <summary>
    /// Maps the tapped slot (0, 1 or 2) to its stored URL; any other index, or an empty slot,
    /// returns without executing the command.
    /// </summary>
    private async Task ShowBigImage(int index)
    {
        var imageUrl = index switch
        {
            0 => _photo1Url,
            1 => _photo2Url,
            2 => _photo3Url,
            _ => null
        };

        if (imageUrl.IsEmpty()) return;

        // A null HuntReview means the ReviewDto constructor ran, so OutfitterReview is the one
        // set; the request carries whichever source the item was built from, together with the
        // image URL.
        var imageRequest = HuntReview is null
            ? new(OutfitterReview!, imageUrl)
            : new ReviewImageViewRequest(HuntReview, imageUrl);

        await _showBigImageCommand.ExecuteAsync(imageRequest);
    }
}

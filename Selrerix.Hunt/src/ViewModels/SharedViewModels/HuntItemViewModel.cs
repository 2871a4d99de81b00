/*
 * Builds a bindable summary of one hunt search result for list display, converting the raw result
 * into display strings, up to four media previews, up to seven feature badges and a sticker set,
 * all in the constructor. Every property has a private setter that goes through SetProperty, so
 * the values are fixed at construction apart from Favorite, which the owner can change through
 * UpdateFavorite. User actions do not act here: the media, favorite and delete commands wrap the
 * commands passed in by the owner and hand them either a request built from the stored hunt or
 * this item itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selrerix.EnumHelpers;
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Domain.AnimalTypes;
using Selrerix.Hunt.Domain.Hunts;
using Humanizer;
using MvvmCross.Commands;
using Selrerix.Hunt.Models;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    /// <summary>
    /// Item view model for one hunt; it keeps the source result in Hunt so that commands can pass
    /// it back to the owner.
    /// </summary>
    public class HuntItemViewModel : ItemViewModel
    {
        /// <summary>
        /// Owner-supplied commands that the public commands forward to; this class only ever
        /// executes them.
        /// </summary>
        private readonly IMvxAsyncCommand<HuntMediaViewRequest> _viewBigPictureCommand;
        private readonly IMvxAsyncCommand<HuntItemViewModel> _toggleHuntFavoriteCommand;
        /// <summary>
        /// Assigned only by the five-argument constructor, so it stays null when the four-argument
        /// one is used.
        /// </summary>
        private readonly IMvxAsyncCommand<HuntItemViewModel> _deleteHuntCommand;

        private string _name;

        private string _country;
        private string _currency;

        private string _priceTitle;
        private PriceViewModel _price;

        private string _priceDetails;

        /// <summary>
        /// Four fixed preview slots; slots with no matching media hold an empty
        /// MediaPreviewViewModel rather than null.
        /// </summary>
        private MediaPreviewViewModel _mediaPreview1;
        private MediaPreviewViewModel _mediaPreview2;
        private MediaPreviewViewModel _mediaPreview3;
        private MediaPreviewViewModel _mediaPreview4;

        private string _huntingMethods;
        private string _species;

        private string _huntSeason;
        private DatePeriodViewModel _huntingPeriod;
        private bool _hasReviews;
        private double _huntersRating;

        private string _reviewsCount;

        private bool _soldOut;
        private bool _favorite;

        private bool _instantBooking;
        private bool _recentlyBooked;
        private bool _onlinePayment;

        private HuntStickersViewModel _stickers;

        /// <summary>
        /// Seven fixed badge slots filled in ascending enum order, with HuntFeature.None in each
        /// unused slot.
        /// </summary>
        private HuntFeature feature1;
        private HuntFeature feature2;
        private HuntFeature feature3;
        private HuntFeature feature4;
        private HuntFeature feature5;
        private HuntFeature feature6;
        private HuntFeature feature7;
       
        /// <summary>
        /// Every display value is derived once here from the hunt; Currency must be set before
        /// Price because the price view model receives the already formatted currency name.
        /// </summary>
        public HuntItemViewModel(HuntSearchResult hunt, bool isFavorite, IMvxAsyncCommand<HuntMediaViewRequest> viewBigPictureCommand, IMvxAsyncCommand<HuntItemViewModel> toggleHuntFavoriteCommand)
        {
            this.Name = hunt.Name;

            // A blank region falls back to the country alone, so "Tuscany" and "Italy" give
            // "Tuscany, Italy", while an empty region gives "Italy".
            this.Country = string.IsNullOrWhiteSpace(hunt.CountryRegion) ? hunt.Country : $"{hunt.CountryRegion}, {hunt.Country}";

            this.Currency = hunt.Currency.DisplayName();

            this.PriceTitle = hunt.TourPriceType.Humanize();
            this.Price = new PriceViewModel(this.Currency, hunt.PriceFrom, hunt.PriceFromWithoutDiscount, false);

            // Humanizer pluralises the count, so a Duration of 1 gives "for 1 day" and 5 gives
            // "for 5 days".
            this.PriceDetails = $"for {hunt.Duration.ToQuantity("day")}";
            
            // Each non-zero count is appended after a comma and a line break; with Duration 5,
            // HuntersCount 2 and GuestsCount 0 the result is "for 5 days," followed by "2 hunters"
            // on the next line.
            if(hunt.HuntersCount > 0)
                this.PriceDetails = $"{this.PriceDetails},{Environment.NewLine}{hunt.HuntersCount.ToQuantity("hunter")}";
            
            if(hunt.GuestsCount > 0)
                this.PriceDetails = $"{this.PriceDetails},{Environment.NewLine}{hunt.GuestsCount.ToQuantity("guest")}";

            // A null video or image collection becomes an empty list, so the concatenation below
            // always has a sequence to work with; video thumbnails are always flagged true.
            var huntMediaVideos = hunt.Videos?.Select(x => new Tuple<string, bool>(x.ThumbnailUrl, true)).ToList() ?? new List<Tuple<string, bool>>();
            var huntMediaImages = hunt.Images?.Select(x => new Tuple<string, bool>(x, this.Favorite)).ToList() ?? new List<Tuple<string, bool>>();
            // Videos come first, so they take the earliest preview slots ahead of images.
            var huntMedia = huntMediaVideos.Concat(huntMediaImages).ToArray();

            // Only the first four media items get previews; with 2 items, slots 1 and 2 are filled
            // and slots 3 and 4 get empty previews, while any items after the fourth are not
            // shown.
            var mediaCount = huntMedia.Length;
            this.MediaPreview1 = mediaCount > 0 ? new MediaPreviewViewModel(huntMedia[0].Item1, huntMedia[0].Item2) : new MediaPreviewViewModel();
            this.MediaPreview2 = mediaCount > 1 ? new MediaPreviewViewModel(huntMedia[1].Item1, huntMedia[1].Item2) : new MediaPreviewViewModel();
            this.MediaPreview3 = mediaCount > 2 ? new MediaPreviewViewModel(huntMedia[2].Item1, huntMedia[2].Item2) : new MediaPreviewViewModel();
            this.MediaPreview4 = mediaCount > 3 ? new MediaPreviewViewModel(huntMedia[3].Item1, huntMedia[3].Item2) : new MediaPreviewViewModel();

            // The display names of the hunting method flags in TourType are joined with commas
            // into one line.
            this.HuntingMethods = string.Join(", ", hunt.TourType.ExtractFlags().Select(tt => tt.DisplayName()));
            this.Species = string.Join(", ", hunt.Species);

            // Both dates use a day, abbreviated month and two-digit year pattern, formatted with
            // the current culture.
            this.HuntSeason = $"Season: {hunt.DateFrom:d MMM yy} - {hunt.DateTo:d MMM yy}";

            // With zero reviews HasReviews is false, while ReviewsCount still reads "0 reviews".
            this.HasReviews = hunt.HunterReviewsCount > 0;
            this.HuntersRating = hunt.AverageHuntersRating;
            this.ReviewsCount = hunt.HunterReviewsCount.ToQuantity("review");

            this.SoldOut = hunt.SoldOut;
            this.Favorite = isFavorite;

            this.InstantBooking = hunt.InstantlyBookable;
            this.RecentlyBooked = hunt.RecentlyBooked;
            this.OnlinePayment = hunt.OnlinePaymentsEnabled;

            // The combined flag value from GetHuntFeatures is split by ExtractFlags, None is
            // removed, and the rest is sorted by numeric enum value, so the badge order is set by
            // the enum and not by the order of the checks.
            var features = GetHuntFeatures(hunt).ExtractFlags()
                .Where(feature => feature != HuntFeature.None)
                .OrderBy(feature => feature)
                .ToList();

            // Features beyond the seventh are dropped; with three features, Feature1 to Feature3
            // are set and Feature4 to Feature7 are None.
            this.Feature1 = features.Count > 0 ? features[0] : HuntFeature.None;
            this.Feature2 = features.Count > 1 ? features[1] : HuntFeature.None;
            this.Feature3 = features.Count > 2 ? features[2] : HuntFeature.None;
            this.Feature4 = features.Count > 3 ? features[3] : HuntFeature.None;
            this.Feature5 = features.Count > 4 ? features[4] : HuntFeature.None;
            this.Feature6 = features.Count > 5 ? features[5] : HuntFeature.None;
            this.Feature7 = features.Count > 6 ? features[6] : HuntFeature.None;

            // The meat-hunt sticker is taken from the hunting method flags, not from a separate field.
            this.Stickers = new HuntStickersViewModel(
                hunt.PremiumHunt,
                hunt.TourType.HasFlag(Domain.Hunts.HuntingMethods.MeatHunt),
                hunt.CancellationHunt,
                hunt.HasTourPriceDiscount,
                hunt.HasDailyRateDiscount,
                hunt.HasTrophyFeeDiscount,
                hunt.IsSeasonSpecial);
            // The command wrappers are created here but only run later from the UI, after Hunt has
            // been assigned at the end of the constructor.
            this._viewBigPictureCommand = viewBigPictureCommand;
            this.SelectHuntMediaCommand = new MvxAsyncCommand<int>(SelectHuntMedia);
            this._toggleHuntFavoriteCommand = toggleHuntFavoriteCommand;
            this.ToggleHuntFavoriteCommand = new MvxAsyncCommand(ToggleHuntFavorite);
            this.Hunt = hunt;
        }

        /// <summary>
        /// Chains to the four-argument constructor for all display state, then adds only the delete
        /// command.
        /// </summary>
        public HuntItemViewModel(HuntSearchResult hunt, bool isFavorite, IMvxAsyncCommand<HuntMediaViewRequest> viewBigPictureCommand, IMvxAsyncCommand<HuntItemViewModel> toggleFavoriteHuntCommand, IMvxAsyncCommand<HuntItemViewModel> deleteHuntCommand)
            : this(hunt, isFavorite, viewBigPictureCommand, toggleFavoriteHuntCommand)
        {
            this._deleteHuntCommand = deleteHuntCommand;
            this.DeleteHuntCommand = new MvxAsyncCommand(DeleteHunt);
        }

        /// <summary>
        /// Every property below follows the same pattern: the private setter goes through MvvmCross
        /// SetProperty, which stores the value and raises a change notification when it differs
        /// from the old one.
        /// </summary>
        public string Name
        {
            get => this._name;
            private set => this.SetProperty(ref this._name, value);
        }

        public string Country
        {
            get => this._country;
            private set => this.SetProperty(ref this._country, value);
        }

        public string Currency
        {
            get => this._currency;
            private set => this.SetProperty(ref this._currency, value);
        }

        public string PriceTitle
        {
            get => this._priceTitle;
            private set => this.SetProperty(ref this._priceTitle, value);
        }

        public PriceViewModel Price
        {
            get => this._price;
            private set => this.SetProperty(ref this._price, value);
        }

        public string PriceDetails
        {
            get => this._priceDetails;
            private set => this.SetProperty(ref this._priceDetails, value);
        }

        public MediaPreviewViewModel MediaPreview1
        {
            get => this._mediaPreview1;
            private set => this.SetProperty(ref this._mediaPreview1, value);
        }

        public MediaPreviewViewModel MediaPreview2
        {
            get => this._mediaPreview2;
            private set => this.SetProperty(ref this._mediaPreview2, value);
        }

        public MediaPreviewViewModel MediaPreview3
        {
            get => this._mediaPreview3;
            private set => this.SetProperty(ref this._mediaPreview3, value);
        }

        public MediaPreviewViewModel MediaPreview4
        {
            get => this._mediaPreview4;
            private set => this.SetProperty(ref this._mediaPreview4, value);
        }

        public string HuntingMethods
        {
            get => this._huntingMethods;
            private set => this.SetProperty(ref this._huntingMethods, value);
        }

        public string Species
        {
            get => this._species;
            private set => this.SetProperty(ref this._species, value);
        }

        public string HuntSeason
        {
            get => this._huntSeason;
            private set => this.SetProperty(ref this._huntSeason, value);
        }

        /// <summary>
        /// The constructors shown never assign this, so it keeps its default null.
        /// </summary>
        public DatePeriodViewModel HuntingPeriod
        {
            get => this._huntingPeriod;
            private set => this.SetProperty(ref this._huntingPeriod, value);
        }

        public bool HasReviews
        {
            get => this._hasReviews;
            private set => this.SetProperty(ref this._hasReviews, value);
        }

        public double HuntersRating
        {
            get => this._huntersRating;
            private set => this.SetProperty(ref this._huntersRating, value);
        }

        public string ReviewsCount
        {
            get => this._reviewsCount;
            private set => this.SetProperty(ref this._reviewsCount, value);
        }

        public bool SoldOut
        {
            get => this._soldOut;
            private set => this.SetProperty(ref this._soldOut, value);
        }

        /// <summary>
        /// The only property the owner can change after construction, through UpdateFavorite.
        /// </summary>
        public bool Favorite
        {
            get => this._favorite;
            private set => this.SetProperty(ref this._favorite, value);
        }

        public bool InstantBooking
        {
            get => this._instantBooking;
            private set => this.SetProperty(ref this._instantBooking, value);
        }

        public bool RecentlyBooked
        {
            get => this._recentlyBooked;
            private set => this.SetProperty(ref this._recentlyBooked, value);
        }

        public bool OnlinePayment
        {
            get => this._onlinePayment;
            private set => this.SetProperty(ref this._onlinePayment, value);
        }

        public HuntStickersViewModel Stickers
        {
            get => this._stickers;
            private set => this.SetProperty(ref this._stickers, value);
        }

        public HuntFeature Feature1 
        {
            get => this.feature1;
            private set => this.SetProperty(ref this.feature1, value);
        }
        
        public HuntFeature Feature2
        {
            get => this.feature2;
            private set => this.SetProperty(ref this.feature2, value);
        }
        
        public HuntFeature Feature3    
        {
            get => this.feature3;
            private set => this.SetProperty(ref this.feature3, value);
        }
        
        public HuntFeature Feature4 
        {
            get => this.feature4;
            private set => this.SetProperty(ref this.feature4, value);
        }

        public HuntFeature Feature5
        {
            get => this.feature5;
            private set => this.SetProperty(ref this.feature5, value);
        }

        public HuntFeature Feature6
        {
            get => this.feature6;
            private set => this.SetProperty(ref this.feature6, value);
        }

        public HuntFeature Feature7
        {
            get => this.feature7;
            private set => this.SetProperty(ref this.feature7, value);
        }

        /// <summary>
        /// The unmodified search result, kept so that the media request can carry the whole hunt
        /// back to the owner.
        /// </summary>
        internal HuntSearchResult Hunt { get; private set; }

        /// <summary>
        /// Lets the owning code reflect a new favorite state; SetProperty raises the change only
        /// when the value actually differs.
        /// </summary>
        internal void UpdateFavorite(bool favorite)
        {
            this.Favorite = favorite;
        }

        #region Commands

        #region SelectHuntMedia

        public IMvxAsyncCommand<int> SelectHuntMediaCommand { get; private set; }

        /// <summary>
        /// The index is the media position chosen by the view; it is packed with the full hunt into
        /// a request and handed to the owner's command.
        /// </summary>
        private async Task SelectHuntMedia(int index)
        {
            var request = new HuntMediaViewRequest(this.Hunt, index);
            await this._viewBigPictureCommand.ExecuteAsync(request);
        }

        #endregion

        #region ToggleHuntFavorite

        public IMvxAsyncCommand ToggleHuntFavoriteCommand { get; private set; }

        /// <summary>
        /// Passes this item itself to the owner's command, so the owner can identify the hunt and
        /// later call UpdateFavorite.
        /// </summary>
        private async Task ToggleHuntFavorite()
        {
            await this._toggleHuntFavoriteCommand.ExecuteAsync(this);
        }

        #endregion

        #region DeleteHunt

        public IMvxAsyncCommand DeleteHuntCommand { get; private set; }

        /// <summary>
        /// Forwards this item to the delete command supplied by the five-argument constructor.
        /// </summary>
        public async Task DeleteHunt()
        {
            await this._deleteHuntCommand.ExecuteAsync(this);
        }

        #endregion

        #endregion

        #region Helper methods

        /// <summary>
        /// Collects the hunt's boolean options and game classes into one combined HuntFeature flag
        /// value, starting from None, so a hunt with no matching options yields None.
        /// </summary>
        private HuntFeature GetHuntFeatures(HuntSearchResult hunt)
        {
            var features = HuntFeature.None;

            if (hunt.PackageTour)
                features |= HuntFeature.PackageTour;

            // GuidanceType is compared for equality, so at most one of SelfGuided and Guided is
            // added.
            if (hunt.GuidanceType == GuidanceType.SelfGuided)
                features |= HuntFeature.SelfGuided;

            if (hunt.GuidanceType == GuidanceType.Guided)
                features |= HuntFeature.Guided;

            if (hunt.FamilyFriendly)
                features |= HuntFeature.FamilyFriendly;

            if (hunt.DisabledFriendly)
                features |= HuntFeature.DisabledFriendly;

            if (hunt.HasFishing)
                features |= HuntFeature.Fishing;

            if (hunt.FencedTerritory)
                features |= HuntFeature.FencedArea;

            if(hunt.HasGunRental)
                features |= HuntFeature.GunRental;

            if (hunt.HasTransfer)
                features |= HuntFeature.Transfer;

            if (hunt.NoAccommodation)
                features |= HuntFeature.NoAccommodation;

            // Each game class check requires every bit of that class's value to be set in
            // GameClassification, rather than any single bit.
            if ((hunt.GameClassification & GameClassification.DangerousGame) == GameClassification.DangerousGame)
                features |= HuntFeature.DangerousGame;

            if ((hunt.GameClassification & GameClassification.WingShooting) == GameClassification.WingShooting)
                features |= HuntFeature.WingShooting;

            if ((hunt.GameClassification & GameClassification.Boar) == GameClassification.Boar)
                features |= HuntFeature.Boar;

            if ((hunt.GameClassification & GameClassification.Predators) == GameClassification.Predators)
                features |= HuntFeature.Predators;

            if ((hunt.GameClassification & GameClassification.Waterfowl) == GameClassification.Waterfowl)
                features |= HuntFeature.Waterfowl;

            if ((hunt.GameClassification & GameClassification.SmallGame) == GameClassification.SmallGame)
                features |= HuntFeature.SmallGame;

            if ((hunt.GameClassification & GameClassification.FishingInBoat) == GameClassification.FishingInBoat)
                features |= HuntFeature.FishingInBoat;

            if((hunt.GameClassification & GameClassification.DeerAndMooseFamily) == GameClassification.DeerAndMooseFamily)
                features |= HuntFeature.DeerAndMooseFamily;

            // Needs both Predators and SmallGame at once; either one alone does not add this
            // feature.
            if((hunt.GameClassification & GameClassification.Predators) == GameClassification.Predators
            && (hunt.GameClassification & GameClassification.SmallGame) == GameClassification.SmallGame)
                features |= HuntFeature.PredatorAndSmallGames;

            // The result may contain several flags at once; the constructor splits and orders them
            // into the seven slots.
            return features;
        }

        #endregion
    }
}

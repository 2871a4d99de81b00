/*
 * Turns one HuntSearchResult into the strings and values that a carousel card binds to. The
 * constructor works out every value once and stores each through a private setter that calls the
 * base SetProperty. It keeps the source result in Hunt so that later code can reach the full
 * record. HuntsCarouselViewModel creates one of these for each search result it keeps.
 */
using Selrerix.Hunt.Api.Models.Hunts;
using Humanizer;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    public class HuntCarouselItemViewModel : ItemViewModel
    {
        private string _imageUrl;
        private string _title;
        private string _priceTitle;
        private double _huntersRating;
        private bool _hasReviews;
        private PriceViewModel _huntPrice;
        private string _priceDetails;

        public HuntCarouselItemViewModel(HuntSearchResult hunt)
        {
            this.ImageUrl = hunt.PreviewImage;

            var area = hunt.Name;
            // The region is added only when it has visible text. Name "Alpine", region "Tyrol" and
            // country "Austria" give the title "Alpine / Tyrol, Austria"; a blank region gives
            // "Alpine / Austria".
            var country = string.IsNullOrWhiteSpace(hunt.CountryRegion) ? hunt.Country : $"{hunt.CountryRegion}, {hunt.Country}";

            this.Title = $"{area} / {country}";

            this.HuntersRating = hunt.AverageHuntersRating;
            // HasReviews depends only on the review count and not on the rating value.
            this.HasReviews = hunt.HunterReviewsCount > 0;
            this.PriceTitle = hunt.TourPriceType.Humanize();

            this.HuntPrice = new PriceViewModel(hunt.Currency, hunt.PriceFrom, hunt.PriceFromWithoutDiscount, false);
            // Humanizer's ToQuantity makes the unit plural when needed, and hunters and guests are
            // added only when above zero. Duration 5, two hunters and no guests give "for 5 days,
            // 2 hunters"; duration 1 alone gives "for 1 day".
            this.PriceDetails = $"for {hunt.Duration.ToQuantity("day")}";

            if(hunt.HuntersCount > 0)
                this.PriceDetails = $"{this.PriceDetails}, {hunt.HuntersCount.ToQuantity("hunter")}";

            if(hunt.GuestsCount > 0)
                this.PriceDetails = $"{this.PriceDetails}, {hunt.GuestsCount.ToQuantity("guest")}";

            this.Hunt = hunt;
        }

        public string ImageUrl
        {
            get => this._imageUrl;
            private set => this.SetProperty(ref this._imageUrl, value);
        }

        public string Title
        {
            get => this._title;
            private set => this.SetProperty(ref this._title, value);
        }

        public string PriceTitle
        {
            get => this._priceTitle;
            private set => this.SetProperty(ref this._priceTitle, value);
        }

        public double HuntersRating
        {
            get => this._huntersRating;
            private set => this.SetProperty(ref this._huntersRating, value);
        }

        public bool HasReviews
        {
            get => this._hasReviews;
            private set => this.SetProperty(ref this._hasReviews, value);
        }

        public PriceViewModel HuntPrice
        {
            get => this._huntPrice;
            private set => this.SetProperty(ref this._huntPrice, value);
        }

        public string PriceDetails
        {
            get => this._priceDetails;
            private set => this.SetProperty(ref this._priceDetails, value);
        }

        internal HuntSearchResult Hunt { get; private set; }
    }
}

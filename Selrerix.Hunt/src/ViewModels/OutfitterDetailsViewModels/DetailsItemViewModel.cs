/*
 * Builds the top row of the outfitter details list from a GetOutfitterResponse, turning raw fields
 * into display-ready strings and map data. Every value is computed once in the constructor and
 * exposed through properties with private setters that raise change notifications. The two
 * commands passed in are stored so that tapping "ask a question" or the reviews link from this row
 * runs the page's own commands.
 */
using System.Linq;
using Selrerix.EnumHelpers;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Commands.Outfitters;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Humanizer;
using MvvmCross.Commands;

namespace Selrerix.Hunt.ViewModels.OutfitterDetailsViewModels
{
    public class DetailsItemViewModel : ItemViewModel
    {
        private string _photoUrl;
        private string _name;
        private string _country;
        private double _rating;
        private int _reviewsCount;
        private bool _hasReviews;
        private string _speech;
        private string _huntsCount;
        private string _animalsCount;
        private string _stratingPrice;
        private string _nearestHunt;
        private GeoLocationViewModel[] _territories;
        private GeoRegionViewModel _territoriesRegion;

        /// <summary>
        /// Expects a non-null outfitter, and MinHuntPrice must be non-null too, because their
        /// members are read without null checks.
        /// </summary>
        public DetailsItemViewModel(GetOutfitterResponse outfitter, IMvxAsyncCommand askQuestionCommand, IMvxAsyncCommand showReviewsCommand)
        {
            PhotoUrl = outfitter.StaffMemberPhotoUrl;
            Name = outfitter.StaffMemberDetails;
            Country = outfitter.CountryName;
            Rating = outfitter.Rating;
            ReviewsCount = outfitter.ReviewsCount;
            // Derived from the count rather than stored separately, so a zero count gives false.
            HasReviews = outfitter.ReviewsCount > 0;
            Speech = outfitter.WhyHuntWithUsText;
            // Humanizer's ToQuantity pluralises to match the number: a count of 3 gives "3 hunts"
            // and a count of 1 gives "1 hunt".
            HuntsCount = "hunt".ToQuantity(outfitter.HuntsCount);
            AnimalsCount = "animals".ToQuantity(outfitter.AnimalsCount);
            // Currency display name, then the amount with group separators and no decimals, then
            // the suffix. For example, an amount of 1500 gives the currency name followed by
            // "1,500 starting from", with separators following the current culture.
            StratingPrice = $"{outfitter.MinHuntPrice.Currency.DisplayName()}{outfitter.MinHuntPrice.Amount:N0} starting from";
            // A null distance falls back to a fixed message. Otherwise the value is shown with one
            // decimal, then the units' display name: 12.34 becomes "12.3" followed by the units
            // and the trailing text.
            NearestHunt = outfitter.DistanceToNearestHuntInKm is object ? $"{outfitter.DistanceToNearestHuntInKm.Value:N1}{outfitter.DistanceToNearestHuntInKm.Units.DisplayName()} to the nearest hunt" : "No info about nearest hunts";
            // Coordinates are cast to double for the map view model. If the response has no
            // territory list, Territories stays null instead of becoming an empty array.
            Territories = outfitter.Territories?.Select(x => new GeoLocationViewModel((double)x.Geolocation.Latitude, (double)x.Geolocation.Longitude)).ToArray();
            // The region fitting all territory points is computed only when there are points;
            // otherwise it falls back to GeoRegionViewModel.Empty.
            TerritoriesRegion = !Territories.IsEmpty() ? GeoRegionViewModel.FromLocations(Territories) : GeoRegionViewModel.Empty;
            AskQuestionCommand = askQuestionCommand;
            ShowReviewsCommand = showReviewsCommand;
            Outfitter = outfitter;
        }

        public string PhotoUrl
        {
            get => _photoUrl;
            private set => SetProperty(ref _photoUrl, value);
        }

        public string Name
        {
            get => _name;
            private set => SetProperty(ref _name, value);
        }

        public string Country
        {
            get => _country;
            private set => SetProperty(ref _country, value);
        }

        public double Rating
        {
            get => _rating;
            private set => SetProperty(ref _rating, value);
        }

        public int ReviewsCount
        {
            get => _reviewsCount;
            private set => SetProperty(ref _reviewsCount, value);
        }

        public bool HasReviews
        {
            get => _hasReviews;
            private set => SetProperty(ref _hasReviews, value);
        }

        public string Speech
        {
            get => _speech;
            private set => SetProperty(ref _speech, value);
        }

        public string HuntsCount
        {
            get => _huntsCount;
            private set => SetProperty(ref _huntsCount, value);
        }

        public string AnimalsCount
        {
            get => _animalsCount;
            private set => SetProperty(ref _animalsCount, value);
        }

        public string StratingPrice
        {
            get => _stratingPrice;
            private set => SetProperty(ref _stratingPrice, value);
        }

        public string NearestHunt
        {
            get => _nearestHunt;
            private set => SetProperty(ref _nearestHunt, value);
        }

        public GeoLocationViewModel[] Territories
        {
            get => _territories;
            private set => SetProperty(ref _territories, value);
        }

        public GeoRegionViewModel TerritoriesRegion
        {
            get => _territoriesRegion;
            private set => SetProperty(ref _territoriesRegion, value);
        }

        public IMvxAsyncCommand AskQuestionCommand { get; private set; }
        public IMvxAsyncCommand ShowReviewsCommand { get; private set; }

        /// <summary>
        /// Keeps the full response available to code in the same assembly beyond the display fields
        /// above.
        /// </summary>
        internal GetOutfitterResponse Outfitter { get; private set; }
    }
}

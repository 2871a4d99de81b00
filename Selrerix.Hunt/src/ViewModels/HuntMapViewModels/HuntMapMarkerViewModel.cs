/*
 * Turns one hunt map marker from the API into display-ready values for a map pin: photo, territory
 * size, humanized fence type, comma-joined species, a price line in the given currency, a trip
 * count title and a geo location. Every value is set once in the constructor through private
 * setters, and the source marker is kept for later navigation.
 */
using Selrerix.EnumHelpers;
using Selrerix.Hunt.Api.Models.Hunts;
using Humanizer;

namespace Selrerix.Hunt.ViewModels.HuntMapViewModels
{
    public class HuntMapMarkerViewModel : ItemViewModel
    {
        private string _photoUrl;
        private string _territorySize;
        private string _fenceType;
        private string _species;
        private string _price;
        private string _tripsCountTitle;

        public HuntMapMarkerViewModel(HuntMapMarker marker, Currency currency)
        {
            PhotoUrl = marker.ImageUrl;
            TerritorySize = marker.Size;
            FenceType = marker.FenceType.Humanize();
            Species = string.Join(", ", marker.Species);
            // N0 prints MinPrice with no decimals and with culture group separators, so 1250 comes
            // out as the currency's display name followed by 1,250 under an English culture.
            Price = $"{currency.DisplayName()} {marker.MinPrice:N0}";
            // ToQuantity pluralizes by count: 1 gives "Show 1 trip on territory" and 3 gives "Show
            // 3 trips on territory".
            TripsCountTitle = "Show " + "trip".ToQuantity(marker.ToursCount) + " on territory";
            GeoLocation = new SharedViewModels.GeoLocationViewModel(System.Convert.ToDouble(marker.Latitude), System.Convert.ToDouble(marker.Longitude));
            MarkerId = marker.Id;
            Marker = marker;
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

        public string TripsCountTitle
        {
            get => _tripsCountTitle;
            private set => SetProperty(ref _tripsCountTitle, value);
        }

        public SharedViewModels.GeoLocationViewModel GeoLocation { get; private set; }

        public int MarkerId { get; private set; }

        /// <summary>
        /// The raw marker is kept internal so that the map view model can hand it to the territory
        /// details request.
        /// </summary>
        internal HuntMapMarker Marker { get; private set; }
    }
}

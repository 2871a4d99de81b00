/*
 * Drives the hunt map screen: it loads markers for the current search filter, finds the user's
 * location, and tells the view where to move the camera and whether a marker is selected through
 * two interactions. Initialize starts the marker load, and the first ViewAppeared starts the
 * location lookup. Either can finish first, so _markersUpdated and _updateMapCameraOnce make sure
 * the camera fits the user plus nearby markers once both are known, and otherwise just centers on
 * the user. Changing filters reloads markers and clears the selection, a cluster tap zooms to its
 * markers, and a marker tap selects and centers it before territory details can be opened.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Api.Models.Hunts;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices.Sensors;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Location = Selrerix.Hunt.Models.GeoLocation;

namespace Selrerix.Hunt.ViewModels.HuntMapViewModels
{
    public class HuntsMapViewModel : PageViewModel<HuntSearchFilter>
    {
        /// <summary>
        /// Makes the permission request and location lookup run only on the first appearance, not
        /// each time the view comes back.
        /// </summary>
        private bool _updateUserLocationOnce = true;
        /// <summary>
        /// Cleared once the camera has been fitted to the user and markers, so a location that
        /// arrives later only centers on the user.
        /// </summary>
        private bool _updateMapCameraOnce = true;
        /// <summary>
        /// Set after the first marker load, even an empty one, so that UpdateUserLocation knows
        /// markers are available to fit.
        /// </summary>
        private bool _markersUpdated;
        /// <summary>
        /// Created once in the constructor and cancelled when the view disappears; it is not
        /// renewed afterwards.
        /// </summary>
        private CancellationTokenSource _userLocationToken;

        private HuntSearchFilter _filter;
        private readonly IHuntsService _huntsService;
        private HuntMapMarkerViewModel _selectedHuntMarker;
        private GeoLocationViewModel _userLocation;
        private bool _isUpdating;
        /// <summary>
        /// Both interactions are created lazily when the view reads the public property, and every
        /// raise uses ?. so nothing is raised before the view has asked for them.
        /// </summary>
        private MvxInteraction<bool> _selectMarkerInteraction;
        private MvxInteraction<MapCameraRequest> _mapCameraInteraction;

        public MvxObservableCollection<HuntMapMarkerViewModel> HuntMarkers { get; } = new();

        public HuntsMapViewModel(IHuntsService huntsService)
        {
            _huntsService = huntsService;
            _userLocationToken = new CancellationTokenSource();
            
            ChangeFiltersCommand = CreateAsyncCommand<HuntSearchFilter>(ChangeFilters);
            SelectHuntsClusterCommand = CreateAsyncCommand<IEnumerable<HuntMapMarkerViewModel>>(SelectHuntsCluster);
            SelectHuntMarkerCommand = CreateCommand<HuntMapMarkerViewModel>(SelectHuntMarker);
            DeselectHuntMarkerCommand = CreateCommand(DeselectHuntMarker);
            ShowTerritoryDetailsCommand = CreateAsyncCommand(ShowTerritoryDetails);
        }

        public HuntMapMarkerViewModel SelectedHuntMarker
        {
            get => _selectedHuntMarker;
            private set => SetProperty(ref _selectedHuntMarker, value);
        }

        public GeoLocationViewModel UserLocation
        {
            get => _userLocation;
            private set => SetProperty(ref _userLocation, value);
        }

        public bool IsUpdating
        {
            get => _isUpdating;
            private set => SetProperty(ref _isUpdating, value);
        }

        public IMvxInteraction<bool> SelectMarkerInteraction
        {
            get => _selectMarkerInteraction ?? (_selectMarkerInteraction = new MvxInteraction<bool>());
        }

        public IMvxInteraction<MapCameraRequest> MapCameraInteraction
        {
            get => _mapCameraInteraction ?? (_mapCameraInteraction = new MvxInteraction<MapCameraRequest>());
        }

        /// <summary>
        /// Without a filter argument the screen uses the default filter and prices it in the app's
        /// current currency.
        /// </summary>
        public override void Prepare()
        {
            base.Prepare();

            _filter = HuntSearchFilter.Default;
            _filter.Currency = CurrencyService.CurrentCurrency;
        }

        /// <summary>
        /// A supplied filter is used as-is, and its currency is not overwritten.
        /// </summary>
        public override void Prepare(HuntSearchFilter searchFilter)
        {
            base.Prepare();

            _filter = searchFilter;
        }

        public override Task Initialize()
        {
            // The lambda is needed because UpdateMapMarkers has an optional parameter, so it
            // cannot be passed as a parameterless method group.
            ExceptionGuardedCall(() => UpdateMapMarkers());
            return base.Initialize();
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            if (_updateUserLocationOnce)
            {
                ExceptionGuardedCall(UpdateUserLocation);
                _updateUserLocationOnce = false;
            }
        }

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();

            // Cancelling makes a location result that arrives after leaving the screen get dropped
            // by the check in UpdateUserLocation.
            _userLocationToken?.Cancel();
        }

        public IMvxAsyncCommand<HuntSearchFilter> ChangeFiltersCommand { get; private set; }

        private async Task ChangeFilters(HuntSearchFilter filter)
        {
            // The filter must be stored before reloading, because UpdateMapMarkers searches with
            // _filter.
            _filter = filter;
            
            // The selection is cleared because the selected marker may not be in the new results.
            if (SelectedHuntMarker != null)
                DeselectHuntMarker();

            await UpdateMapMarkers();
        }

        public IMvxAsyncCommand<IEnumerable<HuntMapMarkerViewModel>> SelectHuntsClusterCommand { get; private set; }

        private async Task SelectHuntsCluster(IEnumerable<HuntMapMarkerViewModel> markers)
        {
            // An empty cluster leaves the camera and selection untouched.
            if (markers.IsEmpty())
                return;

            if (SelectedHuntMarker != null)
                DeselectHuntMarker();

            // Fits all of the cluster's markers, with no cap and without the user's location.
            await UpdateMapCameraToLocations(markers, false);
        }

        public IMvxCommand<HuntMapMarkerViewModel> SelectHuntMarkerCommand { get; private set; }

        private void SelectHuntMarker(HuntMapMarkerViewModel marker)
        {
            // The view is told to show the selection, and the camera moves to the marker's
            // location.
            SelectedHuntMarker = marker;
            _selectMarkerInteraction?.Raise(true);
            _mapCameraInteraction?.Raise(MapCameraRequest.ForLocation(marker.GeoLocation.GetLocation(), true));
        }

        public IMvxCommand DeselectHuntMarkerCommand { get; private set; }

        private void DeselectHuntMarker()
        {
            SelectedHuntMarker = null;
            _selectMarkerInteraction?.Raise(false);
        }

        public IMvxAsyncCommand ShowTerritoryDetailsCommand { get; private set; }

        private async Task ShowTerritoryDetails()
        {
            // Does nothing with no selection; otherwise it passes the raw marker and the current
            // filter to the details page.
            if (SelectedHuntMarker == null)
                return;

            var request = new TerritoryDetailsViewRequest(SelectedHuntMarker.Marker, _filter);
            await NavigationService.Navigate<TerritoryDetailsViewModel, TerritoryDetailsViewRequest>(request);
        }

        private async Task UpdateUserLocation()
        {
            // A denied permission ends the lookup quietly, leaving UserLocation unset.
            var permissionResult = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
            if (permissionResult != PermissionStatus.Granted)
                return;
            
            Microsoft.Maui.Devices.Sensors.Location userLocation;
            try
            {
                userLocation = await Microsoft.Maui.Devices.Sensors.Geolocation.GetLocationAsync(
                                   new GeolocationRequest(),
                                   _userLocationToken.Token);
            }
            catch (FeatureNotSupportedException)
            {
                // An unsupported, disabled or refused location service is treated like a denied
                // permission: the method returns and the camera stays where it is.
                return;
            }
            catch (FeatureNotEnabledException)
            {
                return;
            }
            catch (PermissionException)
            {
                return;
            }

            // A missing fix, or a screen that was left while waiting, leaves UserLocation
            // unchanged.
            if (userLocation == null || _userLocationToken.IsCancellationRequested)
                return;

            UserLocation = new GeoLocationViewModel(userLocation.Latitude, userLocation.Longitude);

            // If markers loaded before the location arrived and no fit has happened yet, the
            // camera fits user and markers; otherwise it centers on the user, and a later marker
            // load does the fit itself.
            var shouldUpdateCamera = _markersUpdated && _updateMapCameraOnce;
            if (shouldUpdateCamera)
                await UpdateMapCameraToUserWithMarkers();
            else
                UpdateMapCameraToUser();
        }

        /// <summary>
        /// Callers can pass markers directly; when markers is null the service searches with the
        /// current filter. An empty result clears the list instead of replacing it.
        /// </summary>
        private async Task UpdateMapMarkers(IList<HuntMapMarker> markers = null)
        {
            IsUpdating = true;

            try
            {
                var mapMarkers = markers ?? await _huntsService.SearchOnMap(_filter);

                if (mapMarkers.IsEmpty())
                    HuntMarkers.Clear();
                else
                    HuntMarkers.ReplaceWith(
                        mapMarkers.Select(
                            x => new HuntMapMarkerViewModel(x, _filter?.Currency ?? CurrencyService.CurrentCurrency)));

                _markersUpdated = true;

                // This only moves the camera if the user's location is already known.
                await UpdateMapCameraToUserWithMarkers();
            }
            finally
            {
                // Reset in finally, so a failed search still ends the busy state.
                IsUpdating = false;
            }
        }

        private void UpdateMapCameraToUser()
        {
            // Does nothing until a non-empty user location exists.
            if (UserLocation == null || UserLocation.IsEmpty)
                return;

            _mapCameraInteraction?.Raise(MapCameraRequest.ForLocation(UserLocation.GetLocation(), false));
        }

        private async Task UpdateMapCameraToUserWithMarkers()
        {
            // Needs both a user location and at least one marker. Clearing the flag here means
            // later location updates only center on the user.
            if (UserLocation == null || UserLocation.IsEmpty || HuntMarkers.IsEmpty())
                return;

            _updateMapCameraOnce = false;
            // Limits the fit to the 20 markers nearest the user, so distant markers don't zoom the
            // map far out.
            await UpdateMapCameraToLocations(HuntMarkers, true, 20);
        }

        private async Task UpdateMapCameraToLocations(IEnumerable<HuntMapMarkerViewModel> markers,
                                                      bool includeUserLocation,
                                                      int? maxMarkersCount = null)
        {
            // The region is worked out on a background task because sorting many markers by
            // distance can be slow.
            var mapRegion = await Task.Run(() =>
            {
                if (markers.IsEmpty())
                    return GeoRegion.Empty;

                var locations = new List<Location>();
                var region = GeoRegion.Empty;

                var count = maxMarkersCount ?? markers.Count();
                // With the user's location and a cap, markers are sorted by distance in kilometres
                // from the user and the nearest are kept. For example, 50 markers give the 20
                // nearest plus the user, 21 points in all.
                if (includeUserLocation && maxMarkersCount.HasValue)
                {
                    locations = markers
                                .Select(x => new
                                               {
                                                   Item = x,
                                                   Distance = Microsoft.Maui.Devices.Sensors.Location.CalculateDistance(UserLocation.Latitude,
                                                                  UserLocation.Longitude,
                                                                  x.GeoLocation.Latitude,
                                                                  x.GeoLocation.Longitude,
                                                                  DistanceUnits.Kilometers)
                                               })
                                .OrderBy(x => x.Distance)
                                .Take(count)
                                .Select(x => x.Item.GeoLocation.GetLocation())
                                .ToList();
                }
                else
                {
                    // Without that combination, markers are taken in list order, and count is the
                    // full marker count when there is no cap.
                    locations = markers
                                .Take(count)
                                .Select(x => x.GeoLocation.GetLocation())
                                .ToList();
                }

                if (includeUserLocation)
                    locations.Add(UserLocation.GetLocation());

                // A region needs at least two points, so a single-marker cluster yields
                // GeoRegion.Empty.
                if (!locations.IsEmpty() && locations.Count > 1)
                    region = GeoRegion.FromLocations(locations.ToArray());

                return region;
            });

            // The region is raised even when it is Empty, and the view decides how to handle that.
            _mapCameraInteraction?.Raise(MapCameraRequest.ForRegion(mapRegion, true));
        }
    }
}

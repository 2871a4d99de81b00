/*
 * Shows hunt markers on a Google map with clustering, lets the user tap a marker or a cluster to
 * select hunts, and slides a territory info panel in and out at the bottom. The map arrives
 * asynchronously, so UpdateMarkers and EnableMapUserLocation are called from both OnViewModelSet
 * and OnMapReady and do nothing until _map is set; the two callbacks can therefore come in either
 * order. The view model drives the screen through two bound interactions, one that moves the
 * camera and one that selects or clears the selection, and through changes to HuntMarkers and
 * UserLocation. The panel's height is measured once by a global layout listener and then sets both
 * its slide distance and the map's bottom padding.
 */
using Android.App;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Views;
using Android.Widget;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.ViewModels.HuntMapViewModels;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using Selrerix.Hunt.Models;
using Selrerix.Mobile.Droid.Infrastructure;
using Android.Gms.Maps;
using Android.Gms.Maps.Utils.Clustering;
using static Android.Gms.Maps.GoogleMap;
using Android.Gms.Maps.Utils.Clustering.View;
using Android.Gms.Maps.Utils.UI;
using Android.Content;
using Android.Graphics;
using Java.Lang;
using System.Linq;
using Selrerix.ExternalTypeExtensions;
using Android.Runtime;

namespace Selrerix.Hunt.Droid.Views.HuntMapViews
{
    public class HuntsMapFragment : Fragment<HuntsMapViewModel>, IOnMapReadyCallback, ViewTreeObserver.IOnGlobalLayoutListener
    {
        private RelativeLayout _mapContainer;
        
        /// <summary>
        /// Null until OnMapReady; the methods that touch the map check it first.
        /// </summary>
        private GoogleMap _map;
        private ClusterManager _mapClusterManager;
        private ClusterRenderer _mapClusterRenderer;
        private SupportMapFragment _mapFragment;
        
        private LinearLayout _territoryInfo;
        /// <summary>
        /// Measured pixel height of the panel, set by OnGlobalLayout; it stays 0 until the panel
        /// has been laid out.
        /// </summary>
        private int _territoryInfoHeight;
        
        /// <summary>
        /// The single-item marker currently showing the selected bitmap, or null; it is cleared
        /// whenever markers are rebuilt or deselected.
        /// </summary>
        private Marker _selectedMarker;
        
        private IMvxInteraction<MapCameraRequest> _mapCameraInteraction;
        public IMvxInteraction<MapCameraRequest> MapCameraInteraction
        {
            get
            {
                return _mapCameraInteraction;
            }

            set
            {
                // Detaches from the previous interaction before subscribing to the new one, so a
                // rebinding leaves one handler rather than two.
                if (_mapCameraInteraction is not null)
                {
                    _mapCameraInteraction.Requested -= OnMapCameraRequested;
                }
                
                _mapCameraInteraction = value;
                _mapCameraInteraction.Requested += OnMapCameraRequested;
            }
        }

        private IMvxInteraction<bool> _selectMarkerInteraction;
        public IMvxInteraction<bool> SelectMarkerInteraction
        {
            get
            {
                return _selectMarkerInteraction;
            }

            set
            {
                if (_selectMarkerInteraction is not null)
                {
                    _selectMarkerInteraction.Requested -= OnSelectMarkerRequested;
                }
                
                _selectMarkerInteraction = value;
                _selectMarkerInteraction.Requested += OnSelectMarkerRequested;
            }
        }

        protected override int LayoutResource => Resource.Layout.fragment_hunts_map;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            _mapContainer = view.FindViewById<RelativeLayout>(Resource.Id.huntsMapContainer);
            
            var mapFragment = ChildFragmentManager.FindFragmentById(Resource.Id.map);
            // The map is delivered later through OnMapReady, with this fragment passed as the
            // callback.
            _mapFragment = mapFragment.JavaCast<SupportMapFragment>();
            _mapFragment.GetMapAsync(this);

            _territoryInfo = view.FindViewById<LinearLayout>(Resource.Id.huntsMapTerritoryInfo);
            // Set to Invisible rather than Gone so that the panel is still measured and
            // OnGlobalLayout can read its height.
            _territoryInfo.Visibility = ViewStates.Invisible;
            _territoryInfo.ViewTreeObserver.AddOnGlobalLayoutListener(this);

            var territoryInfoImage = view.FindViewById<ImageView>(Resource.Id.huntsMapTerritoryInfoImage);
            territoryInfoImage.ClipToOutline = true;
            
            // Binds the view model's interaction objects into the setters, which attach the
            // request handlers.
            this.CreateBinding(this).For(v => v.MapCameraInteraction)
                .To<HuntsMapViewModel>(vm => vm.MapCameraInteraction)
                .Apply();

            this.CreateBinding(this).For(v => v.SelectMarkerInteraction)
                .To<HuntsMapViewModel>(vm => vm.SelectMarkerInteraction)
                .Apply();
            
            return view;
        }

        public override void OnViewModelSet()
        {
            base.OnViewModelSet();

            ViewModel.HuntMarkers.CollectionChanged += HuntMarkersCollectionChanged;
            
            // Does nothing if the map has not arrived yet; OnMapReady repeats the call.
            UpdateMarkers();
            
            ViewModel.PropertyChanged += ViewModelPropertyChanged;
            EnableMapUserLocation();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            ViewModel.PropertyChanged -= ViewModelPropertyChanged;

            ViewModel.HuntMarkers.CollectionChanged -= HuntMarkersCollectionChanged;
            
            if (_map is not null)
            {
                _map.MarkerClick -= MapMarkerClick;
            }

            if (_mapCameraInteraction is not null)
            {
                _mapCameraInteraction.Requested -= OnMapCameraRequested;
            }

            if (_selectMarkerInteraction is not null)
            {
                _selectMarkerInteraction.Requested -= OnSelectMarkerRequested;
            }
        }
        
        public void OnGlobalLayout()
        {
            // Global layout can fire before the panel has a size. The listener stays registered
            // until a positive height is seen, then removes itself, so the height is captured
            // once.
            _territoryInfoHeight = _territoryInfo.Height;

            if (_territoryInfoHeight <= 0)
            {
                return;
            }
            
            _territoryInfo.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
            
            // Places the panel in its hidden position without animation. With a height of 200, its
            // bottom margin becomes -DpToPx(208) and it is set to Gone.
            ToggleTerritoryInfo(false, false);
        }
        
        public void OnMapReady(GoogleMap googleMap)
        {
            _map = googleMap;

            // The cluster manager is set as the camera-idle listener, so clusters are recomputed
            // after each pan or zoom.
            _mapClusterManager = new ClusterManager(Activity, _map);
			_mapClusterRenderer = new ClusterRenderer(Activity, _map, _mapClusterManager);
			_mapClusterManager.Renderer = _mapClusterRenderer;
            _map.SetOnCameraIdleListener(_mapClusterManager);
            _map.MarkerClick += MapMarkerClick;
            
            EnableMapUserLocation();
            
            // Loads any markers the view model already held before the map was ready.
            UpdateMarkers();
        }

        private void OnSelectMarkerRequested(object sender, MvxValueEventArgs<bool> e)
        {
            // A false request clears the highlighted marker before hiding the panel. A true
            // request only shows the panel, since MapMarkerClick has already highlighted the
            // marker.
            if (e.Value is false)
            {
                TryDeselectCurrentMarker();
            }
            
            ToggleTerritoryInfo(e.Value);
        }

        private void OnMapCameraRequested(object sender, MvxValueEventArgs<MapCameraRequest> e)
        {
            // Camera requests are dropped until the map exists and the container has been laid
            // out, because the bounds update below needs a non-zero width and height.
            if (_map is null || _mapContainer is null || _mapContainer.Width is 0 || _mapContainer.Height is 0)
            {
                return;
            }
            
            CameraUpdate cameraUpdate;
            
            if (e.Value.FromRegion is true)
            {
                var region = e.Value.Region;
                
                // Converts the top-left/bottom-right region into the southwest/northeast corners
                // that LatLngBounds expects. For example, TopLeft (10, 20) and BottomRight (5, 30)
                // give southwest (5, 20) and northeast (10, 30).
                var southwest = new LatLng(region.BottomRight.Latitude, region.TopLeft.Longitude);
                var northeast = new LatLng(region.TopLeft.Latitude, region.BottomRight.Longitude);
                
                var latLngBounds = new LatLngBounds(southwest, northeast);

                // Fits the bounds inside the container's size, with 60px of padding on each side.
                cameraUpdate = CameraUpdateFactory.NewLatLngBounds(latLngBounds, _mapContainer.Width,
                    _mapContainer.Height, 60);
            }
            else
            {
                var location = e.Value.Location;

                var latLng = new LatLng(location.Latitude, location.Longitude);

                // Recentres on the location while keeping the current zoom level.
                cameraUpdate = CameraUpdateFactory.NewLatLngZoom(latLng, _map.CameraPosition.Zoom);
            }
            
            if (e.Value.Animated)
            {
                _map.AnimateCamera(cameraUpdate);
            }
            else
            {
                _map.MoveCamera(cameraUpdate);
            }
        }

        private void ViewModelPropertyChanged([System.Diagnostics.CodeAnalysis.NotNull] object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a UserLocation change is acted on; it can turn the location layer on, but
            // nothing here turns it off.
            if (e.PropertyName is nameof(ViewModel.UserLocation))
            {
                EnableMapUserLocation();
            }
        }

        private void HuntMarkersCollectionChanged([System.Diagnostics.CodeAnalysis.NotNull] object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            UpdateMarkers();
        }

        private void MapMarkerClick(object sender, Android.Gms.Maps.GoogleMap.MarkerClickEventArgs e)
        {
            // Both lookups go through the renderer: a single-item marker yields a ClusterItem and
            // a cluster marker yields a cluster. The item branch is checked first.
            var cluster = _mapClusterRenderer.GetCluster(e.Marker);
            var clusterItem = _mapClusterRenderer.GetClusterItem(e.Marker) as ClusterItem;

            if (clusterItem is not null)
            {
                // Matches the tapped item's Id against each hunt's MarkerId. If no hunt matches,
                // the tap is ignored and the current selection stays.
                var hunt = ViewModel.HuntMarkers.FirstOrDefault(x => x.MarkerId == clusterItem.Id);

                if (hunt is null)
                {
                    return;
                }
                
                // Restores the previous marker's normal icon before highlighting the new one, so
                // only one marker shows as selected.
                TryDeselectCurrentMarker();

                _selectedMarker = e.Marker;
                _selectedMarker.SetIcon(BitmapDescriptorFactory.FromBitmap(_mapClusterRenderer.SelectedMarker));

                ViewModel.SelectHuntMarkerCommand.Execute(hunt);
            }
            else if (cluster is not null)
            {
                var clusterItems = cluster.Items.OfType<ClusterItem>();

                if (clusterItems.IsEmpty())
                {
                    return;
                }
                
                // A deferred LINQ query, so it is evaluated again each time it is enumerated,
                // including by the command; each evaluation tests every hunt against the cluster's
                // item Ids.
                var hunts = ViewModel.HuntMarkers.Where(x => clusterItems.Any(y => y.Id == x.MarkerId));
                
                if (hunts.IsEmpty())
                {
                    return;
                }
                
                TryDeselectCurrentMarker();
                
                ViewModel.SelectHuntsClusterCommand.Execute(hunts);
            }
        }

        private void EnableMapUserLocation()
        {
            // The location layer is enabled only once both the map and a user location exist;
            // whichever of the two arrives last triggers it.
            var hasLocation = ViewModel.UserLocation is not null;
            var shouldEnable = _map is not null && hasLocation;

            if (shouldEnable)
            {
                _map.MyLocationEnabled = true;
            }
        }

        private void UpdateMarkers()
        {
            if (_map is null)
            {
                return;
            }
            
            // Rebuilds every item from HuntMarkers on each change instead of applying only the
            // change. The old markers disappear, so the selected-marker reference is dropped as
            // well.
            _mapClusterManager.ClearItems();
            _selectedMarker = null;

            var markers = ViewModel.HuntMarkers.Select(x => new ClusterItem(x.MarkerId,
                x.GeoLocation.Latitude, x.GeoLocation.Longitude)).ToList();
            
            if (markers.IsEmpty() is false)
            {
                _mapClusterManager.AddItems(markers);
            }
            
            // Forces a re-cluster so the new items are drawn without waiting for the camera to
            // move.
            _mapClusterManager.Cluster();
        }

        private void CenterMapOnUser()
        {
            if (_map is null || ViewModel.UserLocation is null || ViewModel.UserLocation.IsEmpty)
            {
                return;
            }
            
            var position = new LatLng(ViewModel.UserLocation.Latitude,
                ViewModel.UserLocation.Longitude);
            
            var cameraUpdate = CameraUpdateFactory.NewLatLngZoom(position, 10f);
            _map.MoveCamera(cameraUpdate);
        }

        private void ToggleTerritoryInfo(bool visible, bool animated = true)
        {
            if (animated)
            {
                if (visible)
                {
                    // Shown state: the start action makes the panel visible at alpha 0, then it
                    // fades in while moving up by DpToPx(height + 70) over 300 ms. The map padding
                    // is applied only after the motion ends.
                    _territoryInfo.Animate()
                        .Alpha(1f)
                        .TranslationY(-ViewHelper.DpToPx(_territoryInfoHeight + 70))
                        .SetDuration(300)
                        .WithStartAction(new Java.Lang.Runnable(() =>
                        {
                            _territoryInfo.Alpha = 0;
                            _territoryInfo.Visibility = ViewStates.Visible;
                        }))
                        .WithEndAction(new Java.Lang.Runnable(() =>
                        {
                            SetMapBottomPadding(visible);
                        }))
                        .Start();
                }
                else
                {
                    // Hidden state: the panel fades out while moving down by the same distance,
                    // then becomes Gone and the map padding returns to 0.
                    _territoryInfo.Animate()
                        .Alpha(0f)
                        .TranslationY(ViewHelper.DpToPx(_territoryInfoHeight + 70))
                        .SetDuration(300)
                        .WithEndAction(new Java.Lang.Runnable(() =>
                        {
                            _territoryInfo.Visibility = ViewStates.Gone;
                            SetMapBottomPadding(visible);
                        }))
                        .Start();
                }
            }
            else
            {
                var layoutParams = (RelativeLayout.LayoutParams)_territoryInfo.LayoutParameters;
                // Without animation the panel is placed by its margin: 8dp above the bottom when
                // shown, or pushed below the bottom edge by its height plus 8 when hidden.
                layoutParams.BottomMargin = visible ? ViewHelper.DpToPx(8) : -ViewHelper.DpToPx(8 + _territoryInfoHeight);
                    
                _territoryInfo.LayoutParameters = layoutParams;
                _territoryInfo.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        private void SetMapBottomPadding(bool infoVisible)
        {
            if (_map is null)
            {
                return;
            }
            
            // Bottom padding keeps the map's centre and controls clear of the panel: the panel
            // height plus 8dp when shown, and 0 when hidden.
            _map.SetPadding(0, 0, 0, infoVisible ? _territoryInfoHeight + ViewHelper.DpToPx(8) : 0);
        }

        private void TryDeselectCurrentMarker()
        {
            // An IllegalArgumentException from SetIcon is swallowed. The finally block clears the
            // field either way, so a later selection never touches this marker again.
            try
            {
                if (_selectedMarker is not null)
                {
                    _selectedMarker.SetIcon(BitmapDescriptorFactory.FromBitmap(_mapClusterRenderer.Marker));
                }
            }
            catch (IllegalArgumentException)
            {
            }
            finally
            {
                _selectedMarker = null;
            }
        }
    }
}

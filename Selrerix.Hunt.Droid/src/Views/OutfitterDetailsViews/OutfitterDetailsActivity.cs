/*
 * Shows an outfitter's details as a RecyclerView list whose items are bound to the view model's
 * DetailItems. The nested adapter picks a layout for each item view model type and turns hunt item
 * clicks into SelectHuntCommand calls. The details item hosts a Google map fragment. The map-ready
 * callback and the binding of the details item both call UpdateMarkers, which draws only once the
 * map and a details item with territories are both available, so whichever arrives last draws the
 * pins. The map is disposed in Cleanup.
 */
using System;
using System.Linq;

using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;

using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;

using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.ViewModels;
using Selrerix.Hunt.ViewModels.OutfitterDetailsViewModels;
using Selrerix.Hunt.ViewModels.OutfitterProfileViewModels;
using Selrerix.Hunt.ViewModels.SharedViewModels;

using Google.Android.Material.Shape;

using Android.Gms.Maps;
using Android.Gms.Maps.Model;

using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;

namespace Selrerix.Hunt.Droid.Views.OutfitterDetailsViews;

[Activity(Label = "@string/app_name", 
    Theme = "@style/AppTheme",
    ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
public class OutfitterDetailsActivity : Activity<OutfitterDetailsViewModel>, IOnMapReadyCallback
{
    protected override int LayoutResource => Resource.Layout.outfitter_details;

    private MvxRecyclerView _detailsRecyclerView;
    private OutfitterDetailsAdapter _detailsAdapter;
    private GoogleMap _map;

    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        _detailsRecyclerView = FindViewById<MvxRecyclerView>(Resource.Id.recyclerView);

        // The adapter keeps the activity so it can reach its fragment manager, view model and
        // UpdateMarkers.
        _detailsAdapter = new OutfitterDetailsAdapter(this, (IMvxAndroidBindingContext)BindingContext);
        _detailsRecyclerView.SetAdapter(_detailsAdapter);

        // Binds the adapter's items to DetailItems, so list changes in the view model update the
        // list.
        this.CreateBinding(_detailsAdapter)
            .For(v => v.ItemsSource)
            .To<OutfitterDetailsViewModel>(vm => vm.DetailItems)
            .Apply();
    }

    protected override void SetupToolbar()
    {
        base.SetupToolbar();
        
        var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
        toolbar.SetTitle(Resource.String.outfitter_details_title);
    }

    protected override void Cleanup()
    {
        base.Cleanup();
        // The map is null if OnMapReady never ran, hence the null-conditional call.
        _map?.Dispose();
    }

    #region IOnMapReadyCallback

    public void OnMapReady(GoogleMap googleMap)
    {
        _map = googleMap;
        // If DetailItems has no details item yet, UpdateMarkers returns without drawing, and the
        // later bind of that item draws the markers instead.
        UpdateMarkers(ViewModel.DetailItems
            .FirstOrDefault(x => x is DetailsItemViewModel) as DetailsItemViewModel);
    }

    #endregion

    #region OutfitterDetailsAdapter

    public class OutfitterDetailsAdapter : MvxRecyclerAdapter
    {
        private readonly OutfitterDetailsActivity _outfitterDetailsActivity;

        /// <summary>
        /// GetItemViewType turns an item's view model type into one of the constants below, and
        /// GetItemLayoutId turns that constant into a layout. Unknown items get -1 from both.
        /// </summary>
        private class DetailsTemplateSelector : MvvmCross.DroidX.RecyclerView.ItemTemplates.IMvxTemplateSelector
        {
            public int ItemTemplateId { get; set; }

            public const int DetailsType = 1;
            public const int RatingsType = 2;
            public const int CategoryType = 3;
            public const int ReviewType = 4;
            public const int HuntType = 5;
            public const int SeeAllType = 6;

            public int GetItemLayoutId(int fromViewType)
            {
                switch (fromViewType)
                {
                    case DetailsType:
                        return Resource.Layout.item_outfitter_details_content;
                    case CategoryType:
                        return Resource.Layout.item_outfitter_category;
                    case RatingsType:
                        return Resource.Layout.item_outfitter_ratings;
                    case ReviewType:
                        return Resource.Layout.item_outfitter_review;
                    case HuntType:
                        return Resource.Layout.item_outfitter_hunt;
                    case SeeAllType:
                        return Resource.Layout.item_outfitter_see_all;
                    default:
                        return -1;
                }
            }

            public int GetItemViewType(object forItemObject)
            {
                if (forItemObject is DetailsItemViewModel) return DetailsType;
                if (forItemObject is CategoryItemViewModel) return CategoryType;
                if (forItemObject is RatingsItemViewModel) return RatingsType;
                if (forItemObject is ReviewItemViewModel) return ReviewType;
                if (forItemObject is HuntItemViewModel) return HuntType;
                if (forItemObject is SeeAllItemViewModel) return SeeAllType;

                return -1;
            }
        }

        public OutfitterDetailsAdapter(OutfitterDetailsActivity outfitterDetailsActivity, IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
            _outfitterDetailsActivity = outfitterDetailsActivity;
            ItemTemplateSelector = new DetailsTemplateSelector();
        }

        /// <summary>
        /// The viewType compared here is the value the template selector's GetItemViewType
        /// returned for the item, one of the type constants above.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var viewHolder = base.OnCreateViewHolder(parent, viewType);

            // Each new details holder gets a fresh map fragment placed into the map container by
            // id. GetMapAsync reports back to the activity through OnMapReady.
            if (viewType == DetailsTemplateSelector.DetailsType)
            {
                var supportMapFragment = SupportMapFragment.NewInstance();
                supportMapFragment.GetMapAsync(_outfitterDetailsActivity);

                _outfitterDetailsActivity.SupportFragmentManager.BeginTransaction()
                    .Replace(Resource.Id.outfitter_details_map_fragment, supportMapFragment)
                    .Commit();
            }

            // Clipping to the outline makes each review image follow the shape of its view outline
            // instead of drawing past it.
            if (viewType == DetailsTemplateSelector.ReviewType)
            {
                var image1 = viewHolder.ItemView.FindViewById<ImageView>(Resource.Id.reviewImage1);
                image1.ClipToOutline = true;

                var image2 = viewHolder.ItemView.FindViewById<ImageView>(Resource.Id.reviewImage2);
                image2.ClipToOutline = true;

                var image3 = viewHolder.ItemView.FindViewById<ImageView>(Resource.Id.reviewImage3);
                image3.ClipToOutline = true;
            }

            return viewHolder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            var item = GetItem(position);
            var itemDetails = item as DetailsItemViewModel;
            if (itemDetails != null)
            {
                // Each bind of a details item redraws the pins, so new territory data reaches the
                // map once it is ready.
                _outfitterDetailsActivity.UpdateMarkers(itemDetails);
            }
        }

        protected override void OnItemViewClick(object sender, EventArgs e)
        {
            // Only hunt rows trigger navigation. The command runs when it exists, CanExecute
            // allows it and the row's data context is a HuntItemViewModel.
            base.OnItemViewClick(sender, e);
            var mvxRecyclerViewHolder = sender as MvvmCross.DroidX.RecyclerView.MvxRecyclerViewHolder;
            if (mvxRecyclerViewHolder?.ItemViewType == DetailsTemplateSelector.HuntType)
            {
                var viewModel = _outfitterDetailsActivity.ViewModel;
                var command = viewModel.SelectHuntCommand;
                var huntItem = mvxRecyclerViewHolder.DataContext as HuntItemViewModel;
                if (command != null && command.CanExecute(huntItem))
                    if (huntItem != null)
                        command.Execute(huntItem);
            }
        }
    }

    #endregion

    #region Map

    private void UpdateMarkers(DetailsItemViewModel detailsItemViewModel)
    {
        // Drawing needs both the map and at least one territory. Otherwise the map is left
        // untouched.
        if (_map is null || detailsItemViewModel is null || detailsItemViewModel.Territories.IsEmpty()) return;

        // The pin bitmap is decoded once and shared by every marker.
        var pinBitmap = BitmapFactory.DecodeResource(Resources, Resource.Drawable.ic_outfitter_pin);

        var markers = detailsItemViewModel.Territories.Select(x =>
        {
            var markerOptions = new MarkerOptions();
            markerOptions.SetPosition(new LatLng((double)x.Latitude, (double)x.Longitude));
            markerOptions.SetIcon(BitmapDescriptorFactory.FromBitmap(pinBitmap));

            return markerOptions;
        }).ToArray();

        CameraUpdate camera;
        // A single territory is centred at zoom level 10, because a bounds box around one point
        // has no size.
        if (markers.Count() == 1)
        {
            camera = CameraUpdateFactory.NewLatLngZoom(markers[0].Position, 10);
        }
        else
        {
            var region = detailsItemViewModel.TerritoriesRegion;

            // The corners come from the region's top-left and bottom-right points. For example,
            // TopLeft (50, -110) and BottomRight (45, -100) give a southwest corner of (45, -110)
            // and a northeast corner of (50, -100). The bounds are then fitted with 100 px
            // padding.
            LatLng southwest = new LatLng(region.BottomRight.Latitude, region.TopLeft.Longitude);
            LatLng northeast = new LatLng(region.TopLeft.Latitude, region.BottomRight.Longitude);
            LatLngBounds bounds = new LatLngBounds(southwest, northeast);

            camera = CameraUpdateFactory.NewLatLngBounds(bounds, 100);
        }

        // Clearing first keeps repeated calls from stacking duplicate pins.
        _map.Clear();
        foreach (var marker in markers)
        {
            _map.AddMarker(marker);
        }

        // The camera jumps to the new view without animation.
        _map.MoveCamera(camera);
    }

    #endregion
}

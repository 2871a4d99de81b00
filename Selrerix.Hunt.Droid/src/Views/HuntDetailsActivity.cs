/*
 * Shows a hunt's details: a media carousel with a page counter, a map marker at the hunt's
 * location, a more-hunts carousel, and favorite and share actions in the toolbar. OnCreate binds
 * the carousel items to the view model's Media and subscribes to the view model's events, and
 * Cleanup detaches those handlers. The map arrives later through OnMapReady and the favorite item
 * through OnCreateMenu. For that reason, the marker and heart icon are refreshed from those
 * callbacks and from property changes, and each refresh returns early until its target exists.
 * ReviewWrapperView prepares each review's tags and images once its template content is set.
 */
using System.ComponentModel;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ViewPager.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.Graphics;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.Droid.Views.SharedViews;
using Selrerix.Hunt.ViewModels.HuntDetailsViewModels;
using Android.Graphics.Drawables;
using Android.Gms.Maps;
using System;
using MvvmCross.Platforms.Android.Binding.Views;
using Selrerix.Mobile.Droid.Infrastructure;
using Android.Gms.Maps.Model;
using Android.Util;
using AndroidX.RecyclerView.Widget;
using Selrerix.Mobile.Droid.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Mobile.Droid.Views;

namespace Selrerix.Hunt.Droid.Views
{
	[Activity(
        Label = "@string/app_name",
        Theme = "@style/AppTheme",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class HuntDetailsActivity : Activity<HuntDetailsViewModel>, IOnMapReadyCallback
	{
		private ScrollView _contentScroll;
		private RelativeLayout _headerView;
		private MediaCarouselView _mediaCarousel;
		private MediaCarouselViewAdapter _mediaCarouselAdapter;
		private ImagesObserver _mediaCarouselObserver;
		private TextView _mediaCarouselCounter;
		private TextView _reviewsTitle;
		private GoogleMap _map;
		private SupportMapFragment _mapFragment;
        private HuntsCarouselView _moreHunts;
        private IMenuItem _favoriteItem;
        /// <summary>
        /// Holds the view model's interaction so its Requested handler can be detached when a new
        /// interaction is bound.
        /// </summary>
        private IMvxInteraction _scrollToReviewsInteraction;

        public IMvxInteraction ScrollToReviewsInteraction
        {
            get => _scrollToReviewsInteraction;
			set
			{
				// Removes the handler from the previous interaction first, so a rebinding never
				// leaves two sources scrolling the page.
				if (_scrollToReviewsInteraction != null)
				{
					_scrollToReviewsInteraction.Requested -= OnScrollToReviewsRequested;
				}

				_scrollToReviewsInteraction = value;
				_scrollToReviewsInteraction.Requested += OnScrollToReviewsRequested;
			}
        }

        protected override int LayoutResource => Resource.Layout.activity_fragment_huntDetails;

        protected override int? OptionsMenuResource => Resource.Menu.menu_activity_huntDetails;

        protected override void OnCreate(Bundle bundle)
        {
			base.OnCreate(bundle);

			_contentScroll = FindViewById<ScrollView>(Resource.Id.contentScroll);
			_headerView = FindViewById<RelativeLayout>(Resource.Id.headerView);

			// Makes the header's children clip to its outline shape.
			_headerView.ClipToOutline = true;

			_mediaCarouselAdapter = new MediaCarouselViewAdapter(false);
			_mediaCarouselAdapter.ItemClicked += MediaItemClicked;

			_mediaCarouselObserver = new ImagesObserver(this);

			_mediaCarousel = FindViewById<MediaCarouselView>(Resource.Id.mediaCarousel);
			_mediaCarousel.ViewAdapter = _mediaCarouselAdapter;
			// The observer refreshes the "n / total" counter whenever the adapter's items change.
			_mediaCarousel.ViewAdapter.RegisterDataSetObserver(_mediaCarouselObserver);
			_mediaCarousel.ViewPager.PageSelected += OnPageSelected;

			_mediaCarouselCounter = FindViewById<TextView>(Resource.Id.mediaCarouselCounter);
			_reviewsTitle = FindViewById<TextView>(Resource.Id.reviewsTitle);

			// The map fragment is declared in the layout; OnMapReady fires later, so _map stays
			// null until then.
			_mapFragment = SupportFragmentManager.FindFragmentById(Resource.Id.mapFragment).JavaCast<SupportMapFragment>();
			_mapFragment.GetMapAsync(this);

			_moreHunts = FindViewById<HuntsCarouselView>(Resource.Id.moreHunts);
			_moreHunts.TintColor = Color.White;
			_moreHunts.ShowFooter = false;
			_moreHunts.SetScrollbarBackground(
                new Color(ContextCompat.GetColor(this, Resource.Color.yellow)));

			// Binds the adapter's Items to the view model's Media, which is the same collection
			// MediaItemClicked indexes into.
			this.CreateBinding(_mediaCarouselAdapter)
				.For(v => v.Items)
				.To<HuntDetailsViewModel>(vm => vm.Media)
				.Apply();

			this.CreateBinding(this)
				.For(v => v.ScrollToReviewsInteraction)
				.To<HuntDetailsViewModel>(vm => vm.ScrollToReviewsInteraction)
				.Apply();

			// Subscribed last, after every view used by the handlers has been found.
			ViewModel.PropertyChanged += ViewModelPropertyChanged;
		}

		/// <summary>
		/// Detaches each handler that OnCreate attached, so the adapter, pager and view model no
		/// longer hold references back to this activity.
		/// </summary>
		protected override void Cleanup()
        {
            base.Cleanup();

			ViewModel.PropertyChanged -= ViewModelPropertyChanged;

			_mediaCarouselAdapter.ItemClicked -= MediaItemClicked;
			_mediaCarousel.ViewPager.PageSelected -= OnPageSelected;
			_mediaCarousel.ViewAdapter.UnregisterDataSetObserver(_mediaCarouselObserver);
			_mediaCarousel.Dispose();
        }

        protected override void SetupToolbar()
        {
            base.SetupToolbar();

			var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
			toolbar.SetTitle(Resource.String.toolbar_huntDetails);
		}

        public override void OnCreateMenu(IMenu menu, MenuInflater menuInflater)
        {
            base.OnCreateMenu(menu, menuInflater);

			// The menu item exists only after this callback, so the icon is set here for the
			// current Favorite state.
			_favoriteItem = menu.FindItem(Resource.Id.favorite);
			UpdateFavoriteIcon();
		}

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
			// Up navigation behaves like the back button.
			if (item.ItemId == global::Android.Resource.Id.Home)
			{
                OnBackPressed();

                return true;
			}
			else if (item.ItemId == Resource.Id.favorite)
			{
				ViewModel.ToggleFavoriteHuntCommand.Execute();

				return true;
			}
			else if (item.ItemId == Resource.Id.share)
            {
				ViewModel.ShareHuntCommand.Execute();

				return true;
            }

			return base.OnOptionsItemSelected(item);
		}

		private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(ViewModel.Favorite))
            {
				UpdateFavoriteIcon();
			}

			if (e.PropertyName == nameof(ViewModel.GeoLocation))
			{
                UpdateMarker();
			}
		}

		/// <summary>
		/// Posting defers the measurement to the UI queue, so the reviews title is read after
		/// pending layout work. Example: title at window y 1400, toolbar 168px, status bar 72px and
		/// DpToPx(20) returning 60 give 1400 - 168 - 72 - 60 = 1100, so the title stops just under
		/// the toolbar.
		/// </summary>
		private void OnScrollToReviewsRequested(object sender, EventArgs e)
        {
			_contentScroll.Post(() =>
            {
				int[] reviewsLocation = new int[2];
                _reviewsTitle.GetLocationInWindow(reviewsLocation);

				int reviewsY = reviewsLocation[1];
				int destinationY = reviewsY
					- ViewHelper.GetToolbarHeight(this)
					- ViewHelper.GetStatusBarHeight(this)
					- ViewHelper.DpToPx(20);

				_contentScroll.SmoothScrollTo(0, destinationY);
			});
		}

		private void OnPageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
			UpdateImagesCounter(e.Position);
		}

		/// <summary>
		/// The int argument is the clicked item's index in the adapter, used to look up the same
		/// item in ViewModel.Media.
		/// </summary>
		private void MediaItemClicked(object sender, int e)
		{
			var itemViewModel = ViewModel.Media
				.ElementAt(e);

			ViewModel.ViewHuntBigImageCommand.Execute(itemViewModel);
		}

		/// <summary>
		/// Position is zero-based, so the first of five items shows "1 / 5". With no items the
		/// counter is hidden.
		/// </summary>
		private void UpdateImagesCounter(int currentPosition)
		{
			_mediaCarouselCounter.Visibility = (_mediaCarouselAdapter.Count == 0) ? ViewStates.Gone
				: ViewStates.Visible;
			_mediaCarouselCounter.Text = $"{currentPosition + 1} / {_mediaCarouselAdapter.Count}";
		}

		/// <summary>
		/// Enables zoom controls and places the marker if the location has already loaded.
		/// </summary>
		public void OnMapReady(GoogleMap googleMap)
		{
			_map = googleMap;
			_map.UiSettings.ZoomControlsEnabled = true;

			UpdateMarker();
		}

		private void UpdateFavoriteIcon()
		{
			if (_favoriteItem == null)
			{
				return;
			}

			int favoriteIconRes = ViewModel.Favorite ? Resource.Drawable.ic_heart : Resource.Drawable.ic_heart_outline;
			_favoriteItem.SetIcon(ContextCompat.GetDrawable(this, favoriteIconRes));
		}

		/// <summary>
		/// Runs only once both the map and the location exist, whether the map or the location
		/// arrives first. It centres the camera on the marker at zoom level 10.
		/// </summary>
		private void UpdateMarker()
        {
			if (_map == null || ViewModel.GeoLocation == null)
            {
				return;
            }

			var mOptions = new MarkerOptions();
			mOptions.SetPosition(
				new LatLng(
					ViewModel.GeoLocation.Latitude,
					ViewModel.GeoLocation.Longitude));

            mOptions.SetTitle(ViewModel.HuntName);

			Bitmap customMarker = BitmapFactory.DecodeResource(this.Resources, Resource.Drawable.map_mark);
			mOptions.SetIcon(BitmapDescriptorFactory.FromBitmap(customMarker));

			var cameraDestination = CameraUpdateFactory.NewLatLngZoom(mOptions.Position, 10);

			_map.AddMarker(mOptions);
			_map.MoveCamera(cameraDestination);
		}

		/// <summary>
		/// Bridges the adapter's data-change notifications back to the owning activity's counter,
		/// using the pager's current page.
		/// </summary>
		private class ImagesObserver : DataSetObserver
		{
			private readonly HuntDetailsActivity _owner;

			public ImagesObserver(HuntDetailsActivity owner)
            {
				_owner = owner;
			}

            public override void OnChanged()
			{
				base.OnChanged();

				_owner.UpdateImagesCounter(_owner._mediaCarousel.ViewPager.CurrentItem);
            }
		}
	}

	/// <summary>
	/// Bound frame control for one review. Once its template content is set, it installs the
	/// tag-view factory and clips the three review images to their outlines.
	/// </summary>
	public class ReviewWrapperView : MvxFrameControl
	{
		public ReviewWrapperView(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{ }

		public ReviewWrapperView(
			int templateId,
			Context context,
			IAttributeSet attrs)
			: base(templateId, context, attrs)
		{ }

		protected ReviewWrapperView(nint javaReference, Android.Runtime.JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{ }

		protected override void OnContentSet()
		{
			base.OnContentSet();

			var tagsView = Content.FindViewById<TagsView>(Resource.Id.tagsView);
			tagsView.BindTag = GetReviewTag;

			var image1 = Content.FindViewById<ImageView>(Resource.Id.image1);
			image1.ClipToOutline = true;

			var image2 = Content.FindViewById<ImageView>(Resource.Id.image2);
			image2.ClipToOutline = true;

			var image3 = Content.FindViewById<ImageView>(Resource.Id.image3);
			image3.ClipToOutline = true;
		}

		/// <summary>
		/// Each tag shows the item's ToString() text. The view is inflated with no parent, so the
		/// tags view decides where it goes.
		/// </summary>
		private View GetReviewTag(object item)
		{
			var view = LayoutInflater.From(Context).Inflate(Resource.Layout.adapter_tagsView_reviewTag, null);

			var text = view.FindViewById<TextView>(Resource.Id.tagText);
			text.Text = item.ToString();

			return view;
		}
	}
}

/*
 * Builds the home screen from its layout, sizes a toolbar placeholder and the carousels around the
 * status bar and toolbar, and fades in the placeholder's background as the main scroll view moves.
 * OnCreateView caches the scroll view and the background view, hooks the scroll handler and sets
 * each carousel's tint. MainScrollChanged then reads those cached fields on every scroll event.
 * OnResume reapplies the dark transparent status bar and the dark bottom navigation each time the
 * fragment comes back, and OnDestroy detaches the scroll handler.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content.Resources;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.Droid.Views.SharedViews;
using Selrerix.Hunt.ViewModels.HomeViewModels;
using Selrerix.Mobile.Droid.Infrastructure;

namespace Selrerix.Hunt.Droid.Views.HomeViews
{
    public class HomeFragment : Fragment<HomeViewModel>
    {
        /// <summary>
        /// Cached in OnCreateView so that MainScrollChanged and OnDestroy can reach it; its
        /// ScrollChange event drives the toolbar fade.
        /// </summary>
        private ScrollView _mainScroll;
        
        private RelativeLayout _toolbarPlaceholder;
        private View _toolbarPlaceholderBackground;
        
        protected override int LayoutResource => Resource.Layout.fragment_home;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            _mainScroll = view.FindViewById<ScrollView>(Resource.Id.homeMainScroll);
            _mainScroll.ScrollChange += MainScrollChanged;
            
            _toolbarPlaceholder = view.FindViewById<RelativeLayout>(Resource.Id.huntTabLayoutToolbar);
            
            var layoutParams = _toolbarPlaceholder.LayoutParameters;
            // The placeholder spans the status bar height plus the toolbar height, so it covers
            // the area behind the transparent status bar and the toolbar together.
            layoutParams.Height = ViewHelper.GetStatusBarHeight(Activity) + ViewHelper.GetToolbarHeight(Activity);
            _toolbarPlaceholder.LayoutParameters = layoutParams;

            _toolbarPlaceholderBackground = view.FindViewById<View>(Resource.Id.huntTabLayoutToolbarBackground);
            // Starts fully transparent; MainScrollChanged raises the alpha as the user scrolls
            // down.
            _toolbarPlaceholderBackground.Alpha = 0;
            
            var backgroundImage = view.FindViewById<ImageView>(Resource.Id.huntRegisterBackground);
            // Posting defers the size change until after the pending layout pass, when
            // _mainScroll.Height has been measured; the image is then the scroll view's height
            // minus 120dp.
            backgroundImage.Post(() =>
            {
                var layoutParams = backgroundImage.LayoutParameters;
                layoutParams.Height = _mainScroll.Height - ViewHelper.DpToPx(120);
                backgroundImage.LayoutParameters = layoutParams;
            });

            var videosCarousel = view.FindViewById<VideosCarouselView>(Resource.Id.homeVideosCarousel);
            var carouselLayoutParams = (RelativeLayout.LayoutParams)videosCarousel.LayoutParameters;
            // Pushes the carousel below the status bar and toolbar area, with a further 16dp gap.
            carouselLayoutParams.TopMargin = ViewHelper.GetStatusBarHeight(Activity) + ViewHelper.GetToolbarHeight(Activity) + ViewHelper.DpToPx(16);
            videosCarousel.LayoutParameters = carouselLayoutParams;
            
            var hunterCarousel = view.FindViewById<HuntsCarouselView>(Resource.Id.homeHuntsJoinCarousel);
            hunterCarousel.TintColor = new Android.Graphics.Color(ResourcesCompat.GetColor(Activity.Resources, Resource.Color.selrerix_orange, Activity.Theme));
            
            var commentsCarousel = view.FindViewById<TestimonialsCarouselView>(Resource.Id.homeCommentsCarousel);
            commentsCarousel.TintColor = Android.Graphics.Color.Black;
            commentsCarousel.ShowFooter = false;

            var carouselHunts = view.FindViewById<HuntsCarouselView>(Resource.Id.homeHunterHuntsCarousel);
            carouselHunts.TintColor = new Android.Graphics.Color(ResourcesCompat.GetColor(Activity.Resources, Resource.Color.selrerix_orange, Activity.Theme));
            
            var mostWantedHunts = view.FindViewById<HuntsCarouselView>(Resource.Id.homeMostWantedHuntsCarousel);
            mostWantedHunts.TintColor = Android.Graphics.Color.Black;
            
            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            
            Activity.TransparentStatusBar(StatusBarState.Dark);
            Activity.SetDarkBottomNavigation();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            _mainScroll.ScrollChange -= MainScrollChanged;
        }

        private void MainScrollChanged(object sender, View.ScrollChangeEventArgs e)
        {
            var scrollY = e.ScrollY;
            var toolbarHeight = ViewHelper.GetToolbarHeight(Activity);
            // The cast to float comes first so the division is not integer division. Example: a
            // toolbar height of 168px and ScrollY 120 give 120/168*0.7 = 0.5. Full opacity is
            // reached at ScrollY 240, about 1.43 toolbar heights.
            var alpha = (float)scrollY / toolbarHeight * 0.7f;

            // Clamps the result to the 0..1 range that Alpha takes.
            alpha = alpha < 0 ? 0 : alpha;
            alpha = alpha > 1 ? 1 : alpha;
            
            _toolbarPlaceholderBackground.Alpha = alpha;
        }
    }
}

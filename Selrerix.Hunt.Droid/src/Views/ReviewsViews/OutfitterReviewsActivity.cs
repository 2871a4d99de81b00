/*
 * Lists an outfitter's reviews with the same adapter as the hunt reviews screen. It also adds a
 * scroll listener whose ScrollCommand is bound to the view model's Reviews.ScrollItemsCommand. The
 * action bar title and the list items are bound to Title and Reviews.Items.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Selrerix.Hunt.ViewModels.ReviewsViewModels;
using Selrerix.Mobile.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Selrerix.Hunt.Droid.Views.ReviewsViews
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class OutfitterReviewsActivity : Activity<OutfitterReviewsViewModel>
    {
        #region Properties

        protected override int LayoutResource => Resource.Layout.activity_outfitter_reviews;

        #endregion

        #region Methods

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var recyclerView = FindViewById<MvvmCross.DroidX.RecyclerView.MvxRecyclerView>(Resource.Id.recycler_view);
            var adapter = new ReviewsAdapter(recyclerView, (IMvxAndroidBindingContext)BindingContext);
            recyclerView.Adapter = adapter;

            // The listener's command is set only by the binding below; the listener is added to
            // the list first.
            var onScrollListener = new RecyclerViewScrollListener();
            recyclerView.AddOnScrollListener(onScrollListener);

            this.CreateBinding(SupportActionBar).For(v => v.Title).To<OutfitterReviewsViewModel>(vm => vm.Title).Apply();
            // Binds to the nested Reviews.Items collection, where the hunt reviews screen binds
            // Reviews directly.
            this.CreateBinding(adapter).For(v => v.ItemsSource).To<OutfitterReviewsViewModel>(vm => vm.Reviews.Items).Apply();
            this.CreateBinding(onScrollListener).For(v => v.ScrollCommand).To<OutfitterReviewsViewModel>(vm => vm.Reviews.ScrollItemsCommand).Apply();
        }

        #endregion
    }
}

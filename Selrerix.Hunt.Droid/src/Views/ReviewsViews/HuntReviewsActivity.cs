/*
 * Lists a hunt's reviews. On creation it attaches a ReviewsAdapter to the recycler view. It then
 * binds the action bar title to the view model's Title and the adapter's items to Reviews, so both
 * follow the view model from then on.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Selrerix.Hunt.ViewModels.ReviewsViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Selrerix.Hunt.Droid.Views.ReviewsViews
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class HuntReviewsActivity : Activity<HuntReviewsViewModel>
    {
        #region Properties

        protected override int LayoutResource => Resource.Layout.activity_reviews;

        #endregion

        #region Methods

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var recyclerView = FindViewById<MvvmCross.DroidX.RecyclerView.MvxRecyclerView>(Resource.Id.recycler_view);
            // The binding context is cast to the Android interface that the adapter's constructor
            // needs. The adapter also copies the recycler view's item template id.
            var adapter = new ReviewsAdapter(recyclerView, (IMvxAndroidBindingContext)BindingContext);
            recyclerView.Adapter = adapter;

            // The bindings are made after the adapter is attached, so the Reviews binding targets
            // the adapter the list actually uses. Apply turns each binding on.
            this.CreateBinding(SupportActionBar).For(v => v.Title).To<HuntReviewsViewModel>(vm => vm.Title).Apply();
            this.CreateBinding(adapter)
                .For(v => v.ItemsSource).To<HuntReviewsViewModel>(vm => vm.Reviews)
                .Apply();
        }

        #endregion
    }
}

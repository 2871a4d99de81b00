/*
 * Hosts the outfitter bookings list: it sets a skeleton item layout on the data panel for loading
 * and forwards recycler scroll events to the view model's Bookings.ScrollItemsCommand through a
 * bound scroll listener.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.DroidX.RecyclerView;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.Droid.Views.SharedViews;
using Selrerix.Hunt.ViewModels.BookingsOutfitterViewModels;
using Selrerix.Mobile.Droid.Infrastructure;
using MvvmCross.Binding.BindingContext;

namespace Selrerix.Hunt.Droid.Views.BookingsOutfitterViews
{
    public class OutfitterBookingsFragment : Fragment<OutfitterBookingsViewModel>
    {
        protected override int LayoutResource => Resource.Layout.FragmentOutfitterBookings;

        public override View OnCreateView(
            LayoutInflater inflater,
            ViewGroup container,
            Bundle savedInstanceState
        )
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            var dataPanelView = view.FindViewById<DataPanelView>(Resource.Id.DataPanelView);
            // The data panel renders its loading placeholders with this layout.
            dataPanelView.LoadingItemLayoutId = Resource.Layout.Item_BookingSkeleton;
            
            var recyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.Recycler);
            var scrollListener = new RecyclerViewScrollListener();
            
            recyclerView.AddOnScrollListener(scrollListener);

            // Binding the listener's ScrollCommand means scroll events on the recycler reach the
            // view model without the fragment handling them itself.
            this.CreateBinding(scrollListener)
                .For(v => v.ScrollCommand)
                .To(vm => vm.Bookings.ScrollItemsCommand)
                .Apply();

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Runs on every resume, so the mode-dependent UI is applied again each time the
            // fragment returns to the foreground.
            HuntViewHelper.UpdateUiByMode(Activity);
        }

        protected override void SetupToolbar(View view)
        {
            base.SetupToolbar(view);
            
            // Sets the title after the base setup, so it is the title the action bar shows.
            BindableActivity.SupportActionBar.Title = "Bookings";
        }
    }
}

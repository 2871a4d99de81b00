/*
 * Shows the hunt terms page in portrait, binding the page_hunt_terms layout to its view model
 * through the shared Activity base.
 */
using Android.App;
using Android.Content.PM;
using Selrerix.Hunt.ViewModels.BookingsHunterViewModels;
using Selrerix.Hunt.Droid.Views.SharedViews;
using AndroidX.AppCompat.Widget;

namespace Selrerix.Hunt.Droid.Views.BookingsHunterViews
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class HuntTermsActivity : Activity<HuntTermsViewModel>
    {
        protected override int LayoutResource => Resource.Layout.page_hunt_terms;

        protected override void SetupToolbar()
        {
            base.SetupToolbar();

            var toolbarView = FindViewById<Toolbar>(Resource.Id.toolbar)!;
            // The title is applied after the base toolbar setup, so the hunt terms string is what
            // the toolbar shows.
            toolbarView.SetTitle(Resource.String.hunt_terms);
        }
    }
}

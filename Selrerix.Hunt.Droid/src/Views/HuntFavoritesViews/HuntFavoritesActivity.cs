/*
 * Portrait-only activity bound to HuntFavoritesViewModel that inflates activity_hunt_favorites
 * and, once the base class has set up its toolbar, titles that toolbar with the favorites string.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Selrerix.Hunt.ViewModels.HuntFavoritesViewModels;
using Google.Android.Material.Tabs;
using AndroidX.ViewPager.Widget;
using AndroidX.AppCompat.Widget;

namespace Selrerix.Hunt.Droid.Views.HuntFavoritesViews
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class HuntFavoritesActivity : Activity<HuntFavoritesViewModel>
    {
        protected override int LayoutResource => Resource.Layout.activity_hunt_favorites;

        protected override void SetupToolbar()
        {
            base.SetupToolbar();

            // Runs after base.SetupToolbar, so the title set here is the one left on the toolbar.
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            toolbar.SetTitle(Resource.String.favorites_title);
        }
    }
}

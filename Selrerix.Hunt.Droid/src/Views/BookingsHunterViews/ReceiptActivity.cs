/*
 * Shows the receipt page in portrait, binding the page_receipt layout to ReceiptViewModel through
 * the shared Activity base.
 */
using Android.App;
using Android.Content.PM;
using AndroidX.AppCompat.Widget;
using Selrerix.Hunt.ViewModels.BookingsHunterViewModels;
using Selrerix.Hunt.Droid.Views.SharedViews;

namespace Selrerix.Hunt.Droid.Views.BookingsHunterViews
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ReceiptActivity : Activity<ReceiptViewModel>
    {
        protected override int LayoutResource => Resource.Layout.page_receipt;

        protected override void SetupToolbar()
        {
            base.SetupToolbar();

            var toolbarView = FindViewById<Toolbar>(Resource.Id.toolbar)!;
            // Set after the base toolbar setup, so the receipt string is the title that remains.
            toolbarView.SetTitle(Resource.String.receipt);
        }
    }
}

/*
 * Screen for moving a booking: a fixed toolbar title, a back-arrow icon, and a status-bar colour
 * taken from a resource. Up navigation and the back button both run the view model's CloseCommand.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using MvvmCross.Commands;

namespace Selrerix.Hunt.Droid.Views.SharedViews
{
    [Activity(
        Label = "@string/app_name",
        Theme = "@style/AppTheme",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class BookingMoveActivity : Activity<BookingMoveViewModel>
    {
        protected override int LayoutResource => Resource.Layout.activity_bookingMove;

        protected override void SetupToolbar()
        {
            base.SetupToolbar();

            // The title is a literal string, not a string resource.
            SupportActionBar.Title = "Move booking";
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_back);
        }

        protected override void SetupStatusBar()
        {
            HuntViewHelper.UpdateStatusBarState(
                this,
                StatusBarState,
                Resource.Color.progressViewBackground);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                ViewModel.CloseCommand.Execute();

                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Skips the base behaviour, so closing always goes through the view model.
        /// </summary>
        public override void OnBackPressed()
        {
            ViewModel.CloseCommand.Execute();
        }
    }
}

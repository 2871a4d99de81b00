/*
 * Notification settings screen with a toolbar title and an options menu. Its save item runs the
 * view model's SaveCommand.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using AndroidX.AppCompat.Widget;
using Selrerix.Hunt.ViewModels.SettingsViewModels;

namespace Selrerix.Hunt.Droid.Views.SettingsViews
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class NotificationsActivity : Activity<NotificationsViewModel>
    {
        protected override int LayoutResource => Resource.Layout.activity_notifications;

        protected override int? OptionsMenuResource => Resource.Menu.menu_notifications;

        protected override void SetupToolbar()
        {
            base.SetupToolbar();
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            toolbar.Title = "Manage notification";
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.menu_save_manage_notification_action)
            {
                // Saving happens through the view model; returning true stops further handling.
                // Other menu items go to the base.
                ViewModel.SaveCommand.Execute();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}

/*
 * Shows the combine-payments screen and keeps the title of one toolbar menu item in step with the
 * view model's AllSelected flag. The menu item is looked up when the menu is created and kept in a
 * field. Tapping it runs the view model's toggle command. When AllSelected then changes, the
 * property-changed handler rewrites the title. The handler is attached once the view model is set
 * and detached in OnDestroy, so a destroyed activity no longer reacts to the view model.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Selrerix.Hunt.ViewModels.OutstandingBalances;
using System.ComponentModel;

namespace Selrerix.Hunt.Droid.Views.OutstandingBalances
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CombinePaymentsActivity : Activity<CombinePaymentsViewModel>
    {
        #region Fields

        /// <summary>
        /// Kept so the title can be changed outside OnCreateMenu; stays null until the menu has
        /// been created.
        /// </summary>
        private IMenuItem _selectMenuItem;

        #endregion

        #region Properties

        protected override int LayoutResource => Resource.Layout.activity_combine_payments;

        protected override int? OptionsMenuResource => Resource.Menu.menu_combine_payments;

        #endregion

        #region Methods

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            // With no view model there is nothing to listen to, so the subscription is skipped.
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged += ViewModelOnPropertyChanged;
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
            }
        }

        protected override void SetupToolbar()
        {
            base.SetupToolbar();

            SupportActionBar.Title = "Combine payments";
        }

        public override void OnCreateMenu(IMenu menu, MenuInflater menuInflater)
        {
            base.OnCreateMenu(menu, menuInflater);

            _selectMenuItem = menu.FindItem(Resource.Id.menu_select_combine_payment_action);
            // Sets the title at once, because any AllSelected change raised before the menu
            // existed was dropped by UpdateMenuItemTitle's null check.
            UpdateMenuItemTitle();
        }

        public override bool OnMenuItemSelected(IMenuItem menuItem)
        {
            if (menuItem.ItemId == Resource.Id.menu_select_combine_payment_action)
            {
                // Only toggles; the title changes later, through the AllSelected notification and
                // not here.
                ViewModel.ToggleSelectAllCommand.Execute();
                return true;
            }

            return base.OnMenuItemSelected(menuItem);
        }

        private void UpdateMenuItemTitle()
        {
            if (_selectMenuItem == null)
            {
                return;
            }

            // The title names what the next tap will do: "Deselect all" while everything is
            // selected, "Select all" otherwise.
            _selectMenuItem.SetTitle(ViewModel.AllSelected ? "Deselect all" : "Select all");
        }

        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes to any other property are ignored.
            if (e.PropertyName == nameof(CombinePaymentsViewModel.AllSelected))
            {
                UpdateMenuItemTitle();
            }
        }

        #endregion
    }
}

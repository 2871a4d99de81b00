/*
 * Edit-profile screen with a save menu item and an interaction raised by the view model. The save
 * item runs the view model's SaveCommand. The interaction is bound in OnCreate to
 * FinishEditInteraction, whose setter moves the Requested handler from the old interaction to the
 * new one. Each request hides the soft keyboard.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.Widget;
using Selrerix.Hunt.ViewModels.SettingsViewModels;
using Selrerix.Mobile.Droid.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.Droid.Views.SettingsViews
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EditProfileActivity : Activity<EditProfileViewModel>
    {
        #region Fields

        /// <summary>
        /// Backing field for the bound interaction; the setter uses it to unsubscribe from the
        /// previous value.
        /// </summary>
        private IMvxInteraction _finishEditInteraction;

        #endregion

        #region Properties

        protected override int LayoutResource => Resource.Layout.activity_edit_profile;

        protected override int? OptionsMenuResource => Resource.Menu.menu_edit_profile;

        public IMvxInteraction FinishEditInteraction
        {
            get => _finishEditInteraction;
            set
            {
                // Detaching from the old interaction stops a replaced instance from still hiding
                // the keyboard, and stops one event from being handled twice.
                if (_finishEditInteraction != null)
                {
                    _finishEditInteraction.Requested -= OnFinishEditRequested;
                }

                _finishEditInteraction = value;
                _finishEditInteraction.Requested += OnFinishEditRequested;
            }
        }

        #endregion

        #region Constructor

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The activity is its own binding target, so each value the view model publishes
            // reaches the FinishEditInteraction setter above.
            this.CreateBinding(this).For(v => v.FinishEditInteraction).To<EditProfileViewModel>(vm => vm.FinishEditInteraction).Apply();
        }

        #endregion

        #region Methods

        protected override void SetupToolbar()
        {
            base.SetupToolbar();
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            toolbar.Title = "Edit profile";
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.menu_save_edit_profile_action)
            {
                // Saving goes through the view model; returning true marks the tap as handled. Any
                // other item falls through to the base.
                ViewModel.SaveCommand.Execute();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        private void OnFinishEditRequested(object sender, EventArgs e)
        {
            // The only reaction to the interaction is hiding the keyboard.
            this.HideKeyboard();
        }

        #endregion
    }
}

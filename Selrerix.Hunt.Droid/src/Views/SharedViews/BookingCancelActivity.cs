/*
 * Screen for cancelling a booking. The toolbar title comes from the view model, and a bound
 * interaction shows or hides the keyboard for the free-text reason field. Focusing that field
 * selects the last entry in Reasons. Both up navigation and the back button go through
 * CloseCommand instead of finishing the activity directly.
 */
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Mobile.Droid.Extensions;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace Selrerix.Hunt.Droid.Views.SharedViews
{
    [Activity(
        Label = "@string/app_name",
        Theme = "@style/AppTheme",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class BookingCancelActivity : Activity<BookingCancelViewModel>
    {
        private EditText _otherReasonInput;
        private IMvxInteraction<bool> _otherReasonFocusInteraction;

        protected override int LayoutResource => Resource.Layout.activity_bookingCancel;

        public IMvxInteraction<bool> OtherReasonFocusInteraction
        {
            get => _otherReasonFocusInteraction;
            set
            {
                // Detaches the handler from the previous interaction before subscribing to the new
                // one, so keyboard requests are never handled twice.
                if (_otherReasonFocusInteraction != null)
                {
                    _otherReasonFocusInteraction.Requested -= OtherReasonFocusRequested;
                }

                _otherReasonFocusInteraction = value;
                _otherReasonFocusInteraction.Requested += OtherReasonFocusRequested;
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _otherReasonInput = FindViewById<EditText>(Resource.Id.otherReasonInput);
            _otherReasonInput.FocusChange += OtherReasonInputFocusChange;

            // Keeps the action bar title in sync with the view model's Title.
            this.CreateBinding(SupportActionBar)
                .For(v => v.Title)
                .To<BookingCancelViewModel>(vm => vm.Title)
                .Apply();

            this.CreateBinding(this)
                .For(v => v.OtherReasonFocusInteraction)
                .To<BookingCancelViewModel>(vm => vm.OtherReasonFocusInteraction)
                .Apply();
        }

        protected override void SetupToolbar()
        {
            base.SetupToolbar();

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
        /// Does not call the base, so only CloseCommand decides whether and how this screen closes.
        /// </summary>
        public override void OnBackPressed()
        {
            ViewModel.CloseCommand.Execute();
        }

        protected override void Cleanup()
        {
            base.Cleanup();

            _otherReasonInput.FocusChange -= OtherReasonInputFocusChange;
        }

        private void OtherReasonInputFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (e.HasFocus)
            {
                // Treats the last reason as the free-text option. Enumerable.Last throws if
                // Reasons is empty, so the list must have at least one entry.
                ViewModel.SelectedReason = ViewModel.Reasons.Last();
            }
        }

        private void OtherReasonFocusRequested(object sender, MvxValueEventArgs<bool> e)
        {
            // True shows the keyboard on the reason input; false hides it.
            if (e.Value)
            {
                this.ShowKeyboard(_otherReasonInput);
            }
            else
            {
                this.HideKeyboard(_otherReasonInput);
            }
        }
    }
}

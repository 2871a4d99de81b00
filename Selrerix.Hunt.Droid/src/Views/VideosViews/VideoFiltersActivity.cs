/*
 * Shows the video filter screen with two autocomplete fields for destinations and species.
 * Pressing Done on either keyboard clears the field's focus and hides the keyboard. The close
 * icon, hardware back and the reset menu item all run view-model commands instead of closing the
 * activity directly. Editor-action handlers attached in OnCreate are removed in Cleanup.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.ViewModels.VideosViewModels;
using MvvmCross.Platforms.Android.Binding.Views;

namespace Selrerix.Hunt.Droid.Views.VideosViews
{
    [Activity(
        Label = "@string/app_name",
        Theme = "@style/AppTheme",
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class VideoFiltersActivity : Activity<VideoFiltersViewModel>
    {
        private MvxAutoCompleteTextView? _destinationsEditText;
        private MvxAutoCompleteTextView? _speciesEditText;

        protected override int LayoutResource => Resource.Layout.activity_video_filters;
        /// <summary>
        /// This menu provides the resetFilters item handled in OnOptionsItemSelected.
        /// </summary>
        protected override int? OptionsMenuResource => Resource.Menu.activity_video_filters;

        protected override void OnCreate(Bundle? bundle)
        {
            base.OnCreate(bundle);

            _destinationsEditText = FindViewById<MvxAutoCompleteTextView>(Resource.Id.destinationsEditText);
            _destinationsEditText!.EditorAction += AutoCompleteEditorAction;
            _speciesEditText = FindViewById<MvxAutoCompleteTextView>(Resource.Id.speciesEditText);
            // Both fields share one handler, which tells them apart through the sender.
            _speciesEditText!.EditorAction += AutoCompleteEditorAction;
        }

        protected override void SetupStatusBar()
        {
            HuntViewHelper.UpdateStatusBarState(this, StatusBarState, Resource.Color.colorBackground);
        }

        protected override void SetupToolbar()
        {
            base.SetupToolbar();
            SupportActionBar!.SetTitle(Resource.String.video_filters_screen_title);
            // The home-as-up indicator is replaced with a close icon; pressing it arrives as
            // Android.Resource.Id.Home.
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_close_dark);
        }

        public override bool OnOptionsItemSelected(IMenuItem? item)
        {
            if (item!.ItemId == Android.Resource.Id.Home)
            {
                // The close icon and hardware back both run CloseCommand with false, so the two
                // exits behave the same.
                ViewModel!.CloseCommand!.Execute(false);
                return true;
            }

            if (item.ItemId == Resource.Id.resetFilters)
            {
                ViewModel!.ResetCommand!.Execute();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// base.OnBackPressed is not called, so the activity doesn't finish by itself; closing is
        /// left to CloseCommand.
        /// </summary>
        public override void OnBackPressed()
        {
            ViewModel!.CloseCommand!.Execute(false);
        }

        protected override void Cleanup()
        {
            base.Cleanup();
            _destinationsEditText!.EditorAction -= AutoCompleteEditorAction;
            _speciesEditText!.EditorAction -= AutoCompleteEditorAction;
        }

        /// <summary>
        /// The sender is whichever autocomplete field raised the action. Actions other than Done
        /// are ignored here.
        /// </summary>
        private void AutoCompleteEditorAction(object? sender, TextView.EditorActionEventArgs e)
        {
            var editText = (EditText)sender!;
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
            {
                editText.ClearFocus();
                // Focus is cleared first. The keyboard is then hidden in a posted call that uses
                // the field's window token and obtains the InputMethodManager from the field's
                // context.
                editText.Post(() =>
                {
                    var imm = (Android.Views.InputMethods.InputMethodManager?)editText.Context!.GetSystemService(Android.Content.Context.InputMethodService);
                    imm!.HideSoftInputFromWindow(editText.WindowToken, default);
                });
            }
        }
    }
}

/*
 * Edit-event screen with a two-segment control for adding a block or a booking, a close icon as
 * the up indicator and an action-bar title bound to the view model's Title. Once the toolbar and
 * segment control are both measured, a one-time global-layout callback centers the control
 * vertically against the toolbar's height and sets its width from the toolbar's width.
 */
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using Android.Views;
using Android.Widget;
using Com.Lansalio;
using MvvmCross.Binding.BindingContext;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.ViewModels.CalendarViewModels;
using Selrerix.Mobile.Droid.Infrastructure;

namespace Selrerix.Hunt.Droid.Views.CalendarViews
{
    [Android.App.Activity(
        Label = "@string/app_name",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
        Theme = "@style/AppTheme"
    )]
    public class EditEventActivity : Activity<EditEventViewModel>,
        ViewTreeObserver.IOnGlobalLayoutListener
    {
        protected override int LayoutResource { get; } = Resource.Layout.ActivityEditEvent;

        private AndroidX.AppCompat.Widget.Toolbar _toolbar;
        private SegmentView _segmentView;
        
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            _toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.Toolbar);
            _segmentView = FindViewById<SegmentView>(Resource.Id.EventTypeView);
            _segmentView.SetText(0, "Add block");
            _segmentView.SetText(1, "Add booking");
            
            // The layout pass that sizes the views has not run yet, so positioning waits for a
            // global-layout callback.
            _segmentView.ViewTreeObserver.AddOnGlobalLayoutListener(this);
            
            this.CreateBinding(SupportActionBar)
                .For(v => v.Title)
                .To(vm => vm.Title)
                .Apply();
        }

        protected override void SetupToolbar()
        {
            base.SetupToolbar();
            // Replaces the up arrow with a close icon; pressing it still goes through the up
            // button.
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_close_item);
        }

        protected override void SetupStatusBar()
        {
            HuntViewHelper.UpdateStatusBarState(this, StatusBarState, Resource.Color.appPrimaryDark);
        }

        public override void OnBackPressed()
        {
            // Back is handed to the view model's CloseCommand without calling the base method.
            ViewModel.CloseCommand.Execute();
        }

        public void OnGlobalLayout()
        {
            // Global layout fires repeatedly; work waits until both views have a real height, then
            // the listener removes itself so the resize runs once.
            if (_toolbar.Height > 0 && _segmentView.Height > 0)
            {
                _segmentView.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);

                var toolbarH = _toolbar.Height;
                var toolbarW = _toolbar.Width;
                var segmentH = _segmentView.Height;

                // Centers the control vertically against the toolbar: a 168 px toolbar and a 96 px
                // control give a 36 px top margin.
                var margin = (toolbarH - segmentH) / 2;
                // The control is sized to the toolbar's width minus DpToPx(144).
                var width = toolbarW - ViewHelper.DpToPx(144);
                
                var lp = (RelativeLayout.LayoutParams) _segmentView.LayoutParameters;
                lp.TopMargin = margin;
                lp.Width = width;
                _segmentView.LayoutParameters = lp;
            }
        }
    }
}

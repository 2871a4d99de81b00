/*
 * Shows an outfitter's booking details with a request panel that slides in from below the wrapper,
 * or out again, when the view model's RequestPanelVisible changes, and scrolls the details back to
 * the top when the view model raises BookingDetailsScrollRequested. Both view model events are
 * subscribed in OnCreate after the views are found and removed in Cleanup. Each visibility change
 * posts a delayed ToggleRequestPanel. That method animates the panel's top margin through a
 * RequestPanelAnimListener, which also resizes the content scroll once the slide ends.
 */
using Android.App;
using Android.Animation;
using Android.Widget;
using Android.OS;
using Android.Views;
using Android.Runtime;
using AndroidX.AppCompat.Widget;
using System;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.ViewModels.BookingsOutfitterViewModels;

namespace Selrerix.Hunt.Droid.Views.BookingsOutfitterViews
{
    [Android.App.Activity(
        Label = "@string/app_name",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
        Theme = "@style/AppTheme"
    )]
    public class OutfitterBookingDetailsActivity : Activity<OutfitterBookingDetailsViewModel>
    {
        protected override int LayoutResource { get; } = Resource.Layout.ActivityOutfitterBookingDetails;

        private RelativeLayout _wrapperView;
        private ScrollView _contentScroll;
        private LinearLayout _requestPanel;
        
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            _wrapperView = FindViewById<RelativeLayout>(Resource.Id.WrapperView);
            _contentScroll = FindViewById<ScrollView>(Resource.Id.ItemDetailsScroll);
            _requestPanel = FindViewById<LinearLayout>(Resource.Id.RequestPanel);
            // Invisible keeps the panel measured, so its Height is known for the slide, and it is
            // the state the show branch requires.
            _requestPanel.Visibility = ViewStates.Invisible;
            
            // Layout has not run yet in OnCreate, so the initial toggle waits 200 ms to read real
            // heights and reads the flag only then.
            _requestPanel.PostDelayed(() => { ToggleRequestPanel(ViewModel.RequestPanelVisible); }, 200);
            
            ViewModel.PropertyChanged += ViewModelPropertyChanged;
            // The scroll handler uses _contentScroll, so it is attached after that field is set.
            ViewModel.BookingDetailsScrollRequested += BookingDetailsScrollRequested;
        }

        protected override void SetupToolbar()
        {
            base.SetupToolbar();
            
            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.Toolbar);
            toolbar.SetTitle(Resource.String.EarningDetailsTitle);
        }

        protected override void Cleanup()
        {
            base.Cleanup();
            
            ViewModel.PropertyChanged -= ViewModelPropertyChanged;
            // Both handlers are removed here, so the view model stops reaching this activity's
            // views after cleanup.
            ViewModel.BookingDetailsScrollRequested -= BookingDetailsScrollRequested;
        }
        
        private void ViewModelPropertyChanged(
            object sender,
            System.ComponentModel.PropertyChangedEventArgs e
        )
        {
            if (e.PropertyName == nameof(ViewModel.RequestPanelVisible))
            {
                _requestPanel.PostDelayed(() =>
                {
                    ToggleRequestPanel(ViewModel.RequestPanelVisible);
                }, 200);
            }
        }
        
        private void BookingDetailsScrollRequested()
        {
            // Smoothly returns the details scroll to its top-left corner.
            _contentScroll.SmoothScrollTo(0, 0);
        }
        
        /// <summary>
        /// Acts only on a real change of state: a show needs the panel Invisible and a hide needs
        /// it Visible. Example with a 1200 px wrapper and a 300 px panel: a show sets the margin to
        /// 1200 and animates it to 900, and a hide animates it from 900 to 1200.
        /// </summary>
        private void ToggleRequestPanel(bool visible)
        {
            var layoutParams = (RelativeLayout.LayoutParams) _requestPanel.LayoutParameters;

            if (visible && _requestPanel.Visibility == ViewStates.Invisible)
            {
                // The panel starts with its top edge at the bottom of the wrapper, out of view.
                layoutParams.SetMargins(0, _wrapperView.Height, 0, 0);
                _requestPanel.LayoutParameters = layoutParams;

                var animationListener = new RequestPanelAnimListener(
                    _contentScroll,
                    _requestPanel,
                    true
                );

                // The panel moves up by its own measured height, so a panel that is not yet
                // measured, with Height 0, would not move.
                var animator = ValueAnimator.OfInt(
                    layoutParams.TopMargin,
                    layoutParams.TopMargin - _requestPanel.Height
                );

                animator.AddListener(animationListener);
                animator.AddUpdateListener(animationListener);
                animator.SetDuration(300);
                animator.Start();
            }
            else if (!visible && _requestPanel.Visibility == ViewStates.Visible)
            {
                var animationListener = new RequestPanelAnimListener(
                   _contentScroll,
                   _requestPanel,
                    false
                );

                // The hide starts from the current margin and ends one panel height lower.
                var animator = ValueAnimator.OfInt(
                    layoutParams.TopMargin,
                    layoutParams.TopMargin + _requestPanel.Height
                );

                animator.AddListener(animationListener);
                animator.AddUpdateListener(animationListener);
                animator.SetDuration(300);
                animator.Start();
            }
        }
        
        /// <summary>
        /// Each instance belongs to one animation: it applies every animated margin to the panel
        /// and, at the end, fits the content scroll above the panel.
        /// </summary>
        private class RequestPanelAnimListener : Java.Lang.Object,
            Animator.IAnimatorListener,
            ValueAnimator.IAnimatorUpdateListener
        {
            private View _contentView;
            private View _panelView;
            private bool _showingView;
            
            public RequestPanelAnimListener(
                View contentView,
                View panelView,
                bool show
            )
            {
                _contentView = contentView;
                _panelView = panelView;
                _showingView = show;
            }
            
            public void OnAnimationStart(Animator animation)
            {
                if (_showingView)
                {
                    // Visibility switches on only once the show begins, when the margin already
                    // places the panel below the wrapper.
                    _panelView.Visibility = ViewStates.Visible;
                }
            }

            public void OnAnimationUpdate(ValueAnimator animation)
            {
                var layoutParams = (RelativeLayout.LayoutParams) _panelView.LayoutParameters;
                // Copies the animated int into the panel's top margin; the params are reassigned
                // so the layout picks up the change.
                layoutParams.TopMargin = (int) animation.AnimatedValue;
                _panelView.LayoutParameters = layoutParams;
            }

            public void OnAnimationEnd(Animator animation)
            {
                var panelLayoutParams = (RelativeLayout.LayoutParams) _panelView.LayoutParameters;
                var contentLayoutParams = (RelativeLayout.LayoutParams) _contentView.LayoutParameters;
                // After a show the content scroll ends at the panel's top, 900 in the example;
                // after a hide it stretches to the wrapper height, 1200.
                contentLayoutParams.Height = panelLayoutParams.TopMargin;
                _contentView.LayoutParameters = contentLayoutParams;
                
                
                if (!_showingView)
                {
                    // A hidden panel goes back to Invisible with zero margins, the state the next
                    // show expects.
                    _panelView.Visibility = ViewStates.Invisible;
                    panelLayoutParams.SetMargins(0, 0, 0, 0);
                    _panelView.LayoutParameters = panelLayoutParams;
                }
            }

            public void OnAnimationCancel(Animator animation)
            {
            }

            public void OnAnimationRepeat(Animator animation)
            {
            }
        }
    }
}

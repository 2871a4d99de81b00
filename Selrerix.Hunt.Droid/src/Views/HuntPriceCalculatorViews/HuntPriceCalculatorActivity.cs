/*
 * Hosts the hunt price calculator screen: a bound price list, a bottom price-breakdown panel that
 * slides up and down, and a shimmer on the calculating title tied to the view model's
 * PriceCalculating flag. OnCreate finds the views, subscribes to view model changes and to root
 * layout passes, and binds the toggle interaction, and Cleanup undoes those subscriptions. Each
 * layout pass resizes the panel and parks it out of view below its anchored position. The toggle
 * interaction or the back key slides it in or out, and the new state is stored in
 * PriceBreakdownViewVisible only once the slide ends.
 */
using System;
using System.ComponentModel;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using Selrerix.Hunt.ViewModels.HuntPriceCalculatorViewModels;
using Com.Facebook.Shimmer;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.Droid.Views.HuntPriceCalculatorViews
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class HuntPriceCalculatorActivity : Activity<HuntPriceCalculatorViewModel>, ViewTreeObserver.IOnGlobalLayoutListener
    {
        private RelativeLayout _rootView;
        private MvxRecyclerView _priceContent;
        private ScrollView _priceBreakdownView;
        private LinearLayout _priceBreakdownContentView;
        private Button _priceBreakdownToggle;
        private ShimmerFrameLayout _calculatingTitle;

        /// <summary>
        /// Bound from the view model; each Requested event slides the breakdown panel in or out.
        /// </summary>
        private IMvxInteraction _toggleBreakdownInteraction;
        public IMvxInteraction ToggleBreakdownInteraction
        {
            get { return _toggleBreakdownInteraction; }
            set
            {
                // Detaches from the previous interaction first, so a rebind leaves exactly one
                // handler and the old interaction can no longer toggle the panel.
                if (_toggleBreakdownInteraction != null)
                {
                    _toggleBreakdownInteraction.Requested -= OnTogglePriceBreakdownRequested;
                }

                _toggleBreakdownInteraction = value;
                _toggleBreakdownInteraction.Requested += OnTogglePriceBreakdownRequested;
            }
        }

        protected override int LayoutResource { get { return Resource.Layout.HuntPriceCalculatorActivity; } }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _rootView = FindViewById<RelativeLayout>(Resource.Id.content);
            // Registers this activity so OnGlobalLayout resizes the breakdown panel after every
            // layout pass of the root, once real heights are known.
            _rootView.ViewTreeObserver.AddOnGlobalLayoutListener(this);

            _priceContent = FindViewById<MvxRecyclerView>(Resource.Id.priceContent);

            _priceBreakdownView = FindViewById<ScrollView>(Resource.Id.priceBreakdownView);
            _priceBreakdownContentView = FindViewById<LinearLayout>(Resource.Id.priceBreakdownContentView);
            _priceBreakdownToggle = FindViewById<Button>(Resource.Id.priceBreakdownToggle);

            _calculatingTitle = FindViewById<ShimmerFrameLayout>(Resource.Id.calculatingTitle);

            ViewModel.PropertyChanged += ViewModelPropertyChanged;

            using var bindingSet = this.CreateBindingSet<HuntPriceCalculatorActivity, HuntPriceCalculatorViewModel>();
            bindingSet.Bind(this)
                .For(v => v.ToggleBreakdownInteraction)
                .To(vm => vm.ToggleBreakdownInteraction);
            bindingSet.Apply();

            // Applies the current PriceCalculating value at start, since the property handler only
            // reacts to later changes.
            UpdateCalculatingAnimation();
        }

        protected override void Cleanup()
        {
            base.Cleanup();

            // Both subscriptions reference this activity; removing them here stops a closed screen
            // from receiving view model and layout callbacks.
            ViewModel.PropertyChanged -= ViewModelPropertyChanged;
            _rootView.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);

            _calculatingTitle.StopShimmerAnimation();
        }

        protected override void SetupToolbar()
        {
            base.SetupToolbar();

            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            toolbar.SetTitle(Resource.String.HuntPriceCalculatorView_Title);
        }

        public override void OnBackPressed()
        {
            // With the breakdown open, back closes the panel instead of leaving the screen.
            if (ViewModel.PriceBreakdownViewVisible) 
            {
                MovePriceBreakdown();
            }
            else 
            {
                base.OnBackPressed();
            }
        }

         private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(HuntPriceCalculatorViewModel.PriceCalculating)) 
            {
                UpdateCalculatingAnimation();
            }
        }

        private void UpdateCalculatingAnimation()
        {
            if (ViewModel.PriceCalculating)
            {
                _calculatingTitle.StartShimmerAnimation();
            }
            else 
            {
                _calculatingTitle.StopShimmerAnimation();    
            }
        }

        private void UpdatePriceBreakdownPosition()
        {
            // Height becomes the content height capped at 70% of the price list; e.g. content 800
            // px and list 1000 px give min(800, 700) = 700.
            var contentHeight = _priceBreakdownContentView.Height;
            var maxHeight = (int) (_priceContent.Height * 0.70f);

            var layoutParams = (RelativeLayout.LayoutParams) _priceBreakdownView.LayoutParameters;
            layoutParams.Height = Math.Min(contentHeight, maxHeight);
            // A negative bottom margin equal to the height moves the panel down by its full
            // height, out of view, so a translation of minus that height brings it exactly back
            // up.
            layoutParams.BottomMargin = -layoutParams.Height;
            _priceBreakdownView.LayoutParameters = layoutParams;
        }

        private void MovePriceBreakdown()
        {
            // The target state is the opposite of the stored flag, and the flag only flips in the
            // end action after the 300 ms slide, so a toggle during a slide still reads the old
            // state.
            var visible = !ViewModel.PriceBreakdownViewVisible;
            _priceBreakdownView.Animate().TranslationY(visible ? -_priceBreakdownView.LayoutParameters.Height : 0).SetDuration(300).WithEndAction(new Java.Lang.Runnable(() => 
            {
                // The arrow points down while the panel is open and up while it is closed.
                var icon = ContextCompat.GetDrawable(this, visible ? Resource.Drawable.arrow_down_icon : Resource.Drawable.arrow_up_icon);
                _priceBreakdownToggle.SetCompoundDrawablesWithIntrinsicBounds(icon , null, null, null);
                ViewModel.PriceBreakdownViewVisible = visible;
            })).Start();
        }

        private void OnTogglePriceBreakdownRequested(object sender, EventArgs e)
        {
            MovePriceBreakdown();
        }

        public void OnGlobalLayout()
        {
            UpdatePriceBreakdownPosition();
        }
    }
}

/*
 * Base activity for the app's screens that are bound to page view models, built on
 * BindableActivity. It picks a light or dark status-bar state from the night-mode check and hands
 * it to HuntViewHelper. When the layout has a toolbar, it becomes the support action bar with up
 * navigation. Every SetContentView call also adds a test label, but only in builds that define
 * TEST.
 */
using System.Diagnostics;
using AndroidX.AppCompat.Widget;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Mobile.Droid.Extensions;
using Selrerix.Mobile.Droid.Infrastructure;
using Selrerix.Mobile.Droid.Views;
using Selrerix.Mobile.ViewModels;
using Microsoft.Extensions.Logging;
using MvvmCross;

namespace Selrerix.Hunt.Droid.Views
{
    public abstract class Activity<TViewModel> : BindableActivity<TViewModel>
        where TViewModel : PageViewModelBase
    {
        protected virtual StatusBarState StatusBarState =>
            ViewExtensions.IfNightModeActive(StatusBarState.Light, StatusBarState.Dark, this);

        /// <summary>
        /// Resolved from the MvvmCross container on every read, so each access creates a new logger
        /// named after the concrete subclass.
        /// </summary>
        protected ILogger Logger =>
            Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(GetType().Name);

        public override void SetContentView(Android.Views.View view)
        {
            base.SetContentView(view);

            SetupAppTestLabel();
        }

        protected override void SetupToolbar()
        {
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            if (toolbar != null)
            {
                SetSupportActionBar(toolbar);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetHomeButtonEnabled(true);
                SupportActionBar.SetHomeAsUpIndicator(2131231068);
            }
        }

        protected override void SetupStatusBar()
        {
            HuntViewHelper.UpdateStatusBarState(this, StatusBarState, null);
        }

        /// <summary>
        /// Because of Conditional, the compiler drops calls to this method unless the TEST symbol
        /// is defined.
        /// </summary>
        [Conditional("TEST")]
        private void SetupAppTestLabel()
        {
            AppConfigHelper.AddAppTestLabel(this);
        }
    }
}

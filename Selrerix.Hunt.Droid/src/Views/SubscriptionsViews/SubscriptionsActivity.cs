/*
 * Subscriptions list screen that only sets its layout and replaces the toolbar title with a string
 * resource after the base toolbar setup.
 */
using Android.App;
using Android.Views;
using AndroidX.AppCompat.Widget;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.Droid.Views.SharedViews;
using Selrerix.Hunt.ViewModels.SubscriptionsViewModels;
using System;

namespace Selrerix.Hunt.Droid.Views.SubscriptionsViews
{
    [Activity(
        Label = "@string/app_name",
        Theme = "@style/AppTheme",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SubscriptionsActivity : Activity<SubscriptionsViewModel>
    {
        protected override int LayoutResource => Resource.Layout.activity_subscriptions;

        protected override void SetupToolbar()
        {
            base.SetupToolbar();

            // Looks the toolbar up again after base setup so the title comes from a resource.
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            toolbar.SetTitle(Resource.String.toolbar_subscriptions);
        }
    }
}

/*
 * Shows the outfitter payment methods page in portrait, binding the page_outfitter_payment_methods
 * layout to its view model through the shared Activity base.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.AppCompat.Widget;
using Selrerix.Hunt.ViewModels.BookingsHunterViewModels;
using Selrerix.Hunt.Droid.Views.SharedViews;
using MvvmCross.Binding.BindingContext;

namespace Selrerix.Hunt.Droid.Views.BookingsHunterViews
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class OutfitterPaymentMethodsActivity : Activity<OutfitterPaymentMethodsViewModel>
    {
        protected override int LayoutResource => Resource.Layout.page_outfitter_payment_methods;

        protected override void SetupToolbar()
        {
            base.SetupToolbar();

            var toolbarView = FindViewById<Toolbar>(Resource.Id.toolbar)!;
            // The title comes from a string resource and is set after the base setup, so it is
            // what the toolbar ends up showing.
            toolbarView.SetTitle(Resource.String.outfitter_payment_methods);
        }
    }
}

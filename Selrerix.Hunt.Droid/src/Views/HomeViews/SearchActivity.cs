/*
 * Declares a portrait-only activity bound to SearchViewModel that supplies only the
 * activity_search layout; all other behaviour comes from its Activity base class.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.ViewModels.HomeViewModels;
using MvvmCross.Commands;

namespace Selrerix.Hunt.Droid.Views.HomeViews
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SearchActivity : Activity<SearchViewModel>
    {
        protected override int LayoutResource => Resource.Layout.activity_search;
    }
}

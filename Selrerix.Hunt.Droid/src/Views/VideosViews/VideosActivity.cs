/*
 * Video list screen. A scroll listener on the recycler view is given the view model's
 * Videos.ScrollItemsCommand, and the search panel gets a layout to show while items load. The
 * listener added in OnCreate is removed in OnDestroy.
 */
using Android.App;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using Selrerix.Hunt.Droid.Views.SharedViews;
using Selrerix.Hunt.ViewModels.HuntSearchViewModels;
using Selrerix.Mobile.Droid.Infrastructure;
using MvvmCross.DroidX.RecyclerView;
using System;

namespace Selrerix.Hunt.Droid.Views.VideosViews
{
    [Activity(
        Label = "@string/app_name",
        Theme = "@style/AppTheme",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class VideosActivity : Activity<VideosViewModel>
    {
        private MvxRecyclerView _videosRecyclerView;
        private RecyclerViewScrollListener _videosScrollListener;
        private DataPanelView _videosSearchPanel;

        protected override int LayoutResource => Resource.Layout.activity_videos;

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _videosScrollListener = new RecyclerViewScrollListener();
            // The command must already exist when OnCreate runs, because the listener keeps this
            // reference and is not updated if Videos changes later.
            _videosScrollListener.ScrollCommand = ViewModel.Videos.ScrollItemsCommand;

            _videosRecyclerView = FindViewById<MvxRecyclerView>(Resource.Id.videosRecyclerView);
            _videosRecyclerView.AddOnScrollListener(_videosScrollListener);

            _videosSearchPanel = FindViewById<DataPanelView>(Resource.Id.videosSearchPanel);
            // Layout the panel uses for loading items.
            _videosSearchPanel.LoadingItemLayoutId = Resource.Layout.adapter_loading_huntItem;
        }

        protected override void SetupToolbar()
        {
            base.SetupToolbar();

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            toolbar.SetTitle(Resource.String.toolbar_videos);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Removes the listener added in OnCreate, so the recycler view stops invoking the
            // command after this activity is destroyed.
            _videosRecyclerView.RemoveOnScrollListener(_videosScrollListener);
        }
    }
}

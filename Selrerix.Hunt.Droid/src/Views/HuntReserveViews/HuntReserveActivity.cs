/*
 * Hosts the hunt reservation screen: sets the toolbar title and lays out the vouchers list as a
 * horizontal strip with 8 dp gaps between cards. The back key is ignored while the view model
 * reports InProcess.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Selrerix.Hunt.ViewModels.HuntReserveViewModels;
using Selrerix.Mobile.Droid.Infrastructure;
using MvvmCross.DroidX.RecyclerView;

namespace Selrerix.Hunt.Droid.Views.HuntReserveViews
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class HuntReserveActivity : Activity<HuntReserveViewModel>
    {
        protected override int LayoutResource { get { return Resource.Layout.HuntReserveActivity; } }

        private MvxRecyclerView _vouchersResyclerView;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _vouchersResyclerView = FindViewById<MvxRecyclerView>(Resource.Id.vouchersRecyclerView);
            _vouchersResyclerView.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Horizontal, false));
            _vouchersResyclerView.AddItemDecoration(new VoucherItemDecorator());
        }

        protected override void SetupToolbar()
        {
            base.SetupToolbar();

            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            toolbar.SetTitle(Resource.String.HuntReserveView_Title);
        }

        public override void OnBackPressed()
        {
            // While InProcess is true, back does nothing, so the screen stays open until the view
            // model's operation finishes.
            if (ViewModel.InProcess) return;
            base.OnBackPressed();
        }

        public class VoucherItemDecorator : RecyclerView.ItemDecoration
        {
            public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
            {
                // Only adapter position 0 gets no left offset, so cards are separated by 8 dp
                // without a leading gap before the first one.
                var position = parent.GetChildAdapterPosition(view);
                if (position != 0) 
                {
                    outRect.Left = ViewHelper.DpToPx(8);
                }
            }
        }
    }
}

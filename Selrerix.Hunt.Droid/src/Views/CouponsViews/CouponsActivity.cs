/*
 * Shows the coupon and gift-card list. OnCreate attaches a header-and-footer adapter to the bound
 * list and gives the loading shimmer a placeholder row layout. The adapter picks each row's layout
 * from the item's view-model type, and that layout id also serves as the view type.
 */
using Android.App;
using Android.Content.PM;
using AndroidX.AppCompat.Widget;
using Selrerix.Hunt.Droid.Views.SharedViews;
using Selrerix.Hunt.ViewModels.CouponsViewModels;
using Selrerix.Mobile.Droid.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace Selrerix.Hunt.Droid.Views.CouponsViews;

[Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
public class CouponsActivity : Activity<CouponsViewModel>
{
    protected override int LayoutResource => Resource.Layout.activity_coupons_view;
    
    protected override void OnCreate(Bundle bundle)
    {
        base.OnCreate(bundle);
        
        // Setup adapter
        var list = FindViewById<AdvancedRecyclerView>(Resource.Id.list)!;
        // The adapter shares the activity's binding context, so each row binds against the same
        // data context as the screen.
        var adapter = new VouchersAdapter((IMvxAndroidBindingContext) BindingContext);
        list.Adapter = adapter;
        
        // Setup loader
        var loadingView = FindViewById<ShimmerRecyclerView>(Resource.Id.loadingView)!;
        // While data loads, the shimmer repeats this placeholder row.
        loadingView.ItemLayoutId = Resource.Layout.view_voucher_loading;
    }

    protected override void SetupToolbar()
    {
        base.SetupToolbar();
        var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar)!; 
        toolbar.SetTitle(Resource.String.MyRewards);
    }

    public class VouchersAdapter : AdvancedRecyclerView.AdvancedRecyclerViewAdapter
    {
        public VouchersAdapter(IMvxAndroidBindingContext bindingContext)
            : base(bindingContext)
        {
            // Setting a header template moves every data row down by one position, and
            // GetItemViewType undoes that shift.
            HeaderTemplateId = Resource.Layout.header_coupons;
            FooterTemplateId = Resource.Layout.footer_coupons;
        }

        public override int GetItemViewType(int position)
        {
            var val = base.GetItemViewType(position);
            // The base's special codes -1 and -2 are returned unchanged, so those rows keep the
            // base's handling.
            if (val == -1 ||
                val == -2)
            {
                return val;
            }
            
            // Position 0 is taken by the header, so position 3 maps to index 2. ElementAt counts
            // only VoucherItemViewModel items and throws if the index runs past them.
            var originalSourceIndex = position - 1;
            var voucherItemViewModel = ItemsSource
                .OfType<VoucherItemViewModel>()
                .ElementAt(originalSourceIndex);

            switch (voucherItemViewModel)
            {
                case CouponItemViewModel:
                    return Resource.Layout.view_voucher_coupon_item;
                case GiftCardItemViewModel:
                    return Resource.Layout.view_voucher_gift_card_item;
                // Voucher items of any other subtype fall back to the base view type.
                default:
                    return base.GetItemViewType(position);
            }
        }
    }
}

/*
 * Shows the payment options view model as a bottom sheet using the payment options layout. The
 * sheet behavior override only passes through to the base setup.
 */
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Google.Android.Material.BottomSheet;

namespace Selrerix.Hunt.Droid.Views.SharedViews;

public class PaymentOptionsBottomFragment : BottomFragment<PaymentOptionsViewModel>
{
    protected override int LayoutResource => Resource.Layout.fragment_bottom_payment_options_sheet;

    protected override void SetupBehavior(BottomSheetBehavior behavior)
    {
        base.SetupBehavior(behavior);
    }
}

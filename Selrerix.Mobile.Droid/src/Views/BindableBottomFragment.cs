/*
 * Base bottom-sheet dialog fragment for screens backed by a view model. It inflates the subclass
 * layout with bindings, fetches the sheet behavior at start, and passes it to the SetupBehavior
 * hook. Two helpers are available to subclasses from that hook. One stretches the sheet to the
 * full screen height. The other moves a chosen view out of the scrolling content into the dialog
 * container, so it stays pinned at the bottom.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Google.Android.Material.BottomSheet;
using MvvmCross.DroidX.Material;
using Selrerix.Mobile.Droid.Infrastructure;
using Selrerix.Mobile.ViewModels;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Selrerix.Mobile.Droid.Views;

public abstract class BindableBottomFragment<TViewModel> : MvxBottomSheetDialogFragment<TViewModel>
    where TViewModel : PageViewModelBase
{
    protected abstract int LayoutResource { get; }

    protected virtual int? BottomStickyViewResourceId { get; }
    protected virtual bool FullScreen { get; } = false;
    protected View? ContentView { get; private set; }

    public override View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
    {
        var view = base.OnCreateView(inflater, container, savedInstanceState);
        // The base view is discarded. The bound layout is inflated into the container and kept in
        // ContentView for the sticky-view helper.
        ContentView = this.BindingInflate(LayoutResource, container, true);

        return ContentView;
    }

    public override void SetupDialog(Dialog dialog, int style)
    {
        base.SetupDialog(dialog, style);
        // Paired with the unsubscribe in OnDismiss so the handler does not pile up over repeated
        // show and dismiss cycles.
        dialog.ShowEvent += DialogShow;
    }

    public override void OnDismiss(IDialogInterface? dialog)
    {
        base.OnDismiss(dialog);
        Dialog!.ShowEvent -= DialogShow;
    }

    public override void OnStart()
    {
        base.OnStart();

        var behavior = GetBottomSheetBehavior();
        SetupBehavior(behavior);
    }

    private void DialogShow(object? sender, EventArgs e)
    {
    }

    protected virtual void SetupBehavior(BottomSheetBehavior behavior)
    {
    }

    protected virtual void SetupFullHeight(BottomSheetDialog bottomSheetDialog, BottomSheetBehavior behavior)
    {
        // Sets the sheet's layout height to the screen height and turns off fit-to-contents, so
        // that the expanded state fills the whole screen.
        var bottomSheet = bottomSheetDialog.FindViewById<Android.Widget.FrameLayout>(Resource.Id.design_bottom_sheet)!;
        var layoutParams = bottomSheet.LayoutParameters;
        var screenHeight = ViewHelper.GetScreenHeight();

        if (layoutParams != null)
            layoutParams.Height = screenHeight;
        bottomSheet.LayoutParameters = layoutParams;

        behavior.FitToContents = false;
        behavior.State = BottomSheetBehavior.StateExpanded;
    }

    protected virtual View? SetupStickyBottomView(BottomSheetDialog bottomSheetDialog, View contentView)
    {
        var container = bottomSheetDialog.FindViewById<Android.Widget.FrameLayout>(Resource.Id.container)!;
        if (container == null)
            return null;

        // BottomStickyViewResourceId must be set before this is called; a null value throws
        // InvalidOperationException.
        var stickyBottomView = contentView.FindViewById<View>(BottomStickyViewResourceId!.Value);
        if (stickyBottomView == null)
            return null;

        var parentView = (stickyBottomView.Parent as ViewGroup)!;
        parentView.RemoveView(stickyBottomView);
        // Added as the container's last child so that it draws above the sheet content.
        container.AddView(stickyBottomView, container.ChildCount);

        var layoutParams = (stickyBottomView.LayoutParameters as Android.Widget.FrameLayout.LayoutParams)!;
        // Pushes the view to the screen bottom. With a screen height of 2000, a view height of 150
        // and a top padding of 50, the top margin is 1800. The content then gets a bottom margin
        // of 150 so its end is not hidden behind the view.
        layoutParams.TopMargin = ViewHelper.GetScreenHeight() - stickyBottomView.Height - container.PaddingTop;
        var contentViewLayoutParams = contentView.LayoutParameters as ViewGroup.MarginLayoutParams;
        if (contentViewLayoutParams != null)
            contentViewLayoutParams.BottomMargin = stickyBottomView.Height;
        
        return stickyBottomView;
    }

    private BottomSheetBehavior GetBottomSheetBehavior()
    {
        // Throws InvalidCastException if the dialog is not a BottomSheetDialog.
        var bottomSheetDialog = (BottomSheetDialog)Dialog!;
        var behavior = bottomSheetDialog.Behavior;

        return behavior;
    }
}

/*
 * Shows the feedback view model as an MvvmCross dialog that the user cannot dismiss and that spans
 * the screen width.
 */
using Android.Views;
using Selrerix.Hunt.ViewModels.FeedbackViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Selrerix.Hunt.Droid.Views.FeedbackViews;

[MvxDialogFragmentPresentation]
public class FeedbackDialogFragment : DialogFragment<FeedbackViewModel>
{
    protected override int LayoutResource => Resource.Layout.dialog_feedback;
    
    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        // With this off, back presses and outside taps leave the dialog open, so it closes only
        // through its own controls.
        Cancelable = false;
    }
    
    public override void OnStart()
    {
        base.OnStart();
        // The window exists only after the base OnStart, so the size is set here: full width, with
        // height fitted to the content.
        Dialog!.Window!.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
    }
}

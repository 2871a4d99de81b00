/*
 * Base dialog fragment for screens backed by a view model; it returns the subclass layout inflated
 * with bindings and runs the Cleanup hook after the base OnDestroy.
 */
using Android.OS;
using Android.Views;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using Selrerix.Mobile.ViewModels;

namespace Selrerix.Mobile.Droid.Views;

public abstract class BindableDialogFragment<TViewModel> : MvxDialogFragment<TViewModel>
    where TViewModel : PageViewModelBase
{
    protected abstract int LayoutResource { get; }

    public override View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
    {
        base.OnCreateView(inflater, container, savedInstanceState);

        // Inflated without a parent, and the base result is not used.
        var view = this.BindingInflate(LayoutResource, null);
            
        return view;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        Cleanup();
    }

    #region Protected methods

    protected virtual void Cleanup()
    {

    }

    #endregion
}

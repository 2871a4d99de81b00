/*
 * Base fragment for screens backed by a view model. It returns the subclass layout inflated with
 * bindings. Once its view exists and a menu resource is given, it registers itself as a menu
 * provider. It calls the toolbar hook on every resume and the cleanup hook on destroy.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.Core.View;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using Selrerix.Mobile.ViewModels;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using Selrerix.Mobile.Droid.Infrastructure;

namespace Selrerix.Mobile.Droid.Views;

public abstract class BindableFragment<TViewModel> : MvxFragment<TViewModel>, IMenuProvider
    where TViewModel : PageViewModelBase
{
    protected abstract int LayoutResource { get; }

    protected virtual int? OptionsMenuResource { get; }

    /// <summary>
    /// Throws InvalidCastException when the host activity is not an AppCompatActivity.
    /// </summary>
    protected AppCompatActivity? BindableActivity => (AppCompatActivity)base.Activity!;

    public override View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
    {
        base.OnCreateView(inflater, container, savedInstanceState);

        var view = this.BindingInflate(LayoutResource, null);

        return view;
    }

    public override void OnViewCreated(View view, Bundle? savedInstanceState)
    {
        base.OnViewCreated(view, savedInstanceState);

        AddOptionsMenu();
    }

    public override void OnResume()
    {
        base.OnResume();

        SetupToolbar(View!);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        Cleanup();
    }

    protected virtual void AddOptionsMenu()
    {
        if (!OptionsMenuResource.HasValue)
            return;

        var activity = base.RequireActivity();
        // The provider is tied to the view lifecycle at Resumed. The menu therefore shows only
        // while the fragment view is resumed and is removed together with the view.
        // ViewLifecycleOwner exists only after OnCreateView, which is why this is called from
        // OnViewCreated.
        activity.AddMenuProvider(this, ViewLifecycleOwner, Lifecycle.State.Resumed);
    }

    protected virtual void SetupToolbar(View view)
    {
    }

    #region Protected methods

    protected virtual void Cleanup()
    {
    }

    #endregion

    #region IMenuProvider implementation

    public virtual void OnCreateMenu(IMenu menu, MenuInflater menuInflater)
    {
        // Depends on AddOptionsMenu registering the provider only when OptionsMenuResource has a
        // value; a null value here throws InvalidOperationException.
        menuInflater.Inflate(OptionsMenuResource!.Value, menu);
    }

    public virtual bool OnMenuItemSelected(IMenuItem menuItem)
    {
        return false;
    }

    #endregion
}

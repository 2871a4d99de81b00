/*
 * Base activity for screens backed by a view model. It inflates the subclass layout, initialises
 * the MAUI platform helpers, and passes activity results, permission results and menu selections
 * on as events. Subclasses supply the layout and an optional menu resource. They can also override
 * the empty toolbar, status bar, navigation bar and cleanup hooks, which run at creation, on each
 * resume and at destruction.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.Activity;
using AndroidX.AppCompat.App;
using AndroidX.Core.View;
using Selrerix.Mobile.Droid.Infrastructure;
using Selrerix.Mobile.ViewModels;
using MvvmCross.Platforms.Android.Views;
using Platform = Microsoft.Maui.ApplicationModel.Platform;

namespace Selrerix.Mobile.Droid.Views;

public abstract class BindableActivity<TViewModel> : MvxActivity<TViewModel>, IActivityEventsListener, IMenuProvider
    where TViewModel : PageViewModelBase
{
    public event EventHandler<ActivityResultEventArgs>? ActivityResult;
    public event EventHandler<PermissionsResultEventArgs>? RequestPermissionsResult;
    public event EventHandler<OptionsItemEventArgs>? OptionsItemSelected;

    protected abstract int LayoutResource { get; }

    protected virtual int? OptionsMenuResource { get; }

    protected override void OnCreate(Bundle? bundle)
    {
        base.OnCreate(bundle);

        // The MAUI platform layer receives this activity before the content view is set.
        // SetupToolbar runs after SetContentView so that the layout's views can be found.
        Platform.Init(this, bundle);

        SetContentView(LayoutResource);

        SetupToolbar();

        AddOptionsMenu();
    }

    protected override void OnResume()
    {
        base.OnResume();

        // Bar styling is applied again on every resume, not only at creation.
        SetupStatusBar();
        SetupNavigationBar();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
            
        Cleanup();
    }

    protected override void OnActivityResult(int requestCode, Result resultCode, Intent? data)
    {
        ActivityResult?.Invoke(this, new ActivityResultEventArgs(requestCode, resultCode, data));
        base.OnActivityResult(requestCode, resultCode, data);
    }

    public override void OnRequestPermissionsResult(int requestCode, string[]? permissions, Android.Content.PM.Permission[]? grantResults)
    {
        // Permission results go to the MAUI platform layer first, then to event subscribers, and
        // then to the base.
        Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        RequestPermissionsResult?.Invoke(this, new PermissionsResultEventArgs(requestCode, permissions!, grantResults!));
        base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
    }

    protected virtual void AddOptionsMenu()
    {
        AddMenuProvider(this);
    }

    public virtual void OnCreateMenu(IMenu menu, MenuInflater menuInflater)
    {
        if (OptionsMenuResource.HasValue)
            menuInflater.Inflate(OptionsMenuResource.Value, menu);
    }

    public virtual bool OnMenuItemSelected(IMenuItem menuItem)
    {
        OptionsItemSelected?.Invoke(this, new OptionsItemEventArgs(menuItem));
        // The event fires for every item. Only the toolbar Home button is handled here: it is
        // routed through the back-press dispatcher so that registered back callbacks apply, and it
        // returns true.
        if (menuItem.ItemId == global::Android.Resource.Id.Home)
        {
            this.OnBackPressedDispatcher.OnBackPressed();
            return true;
        }
        return false;
    }

    #region Protected methods

    protected virtual void SetupToolbar()
    {
    }

    protected virtual void SetupStatusBar()
    {
    }

    protected virtual void SetupNavigationBar()
    {
    }

    protected virtual void Cleanup()
    {
    }

    #endregion
}

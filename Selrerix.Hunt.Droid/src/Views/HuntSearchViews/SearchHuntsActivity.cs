/*
 * Hosts SearchHuntsFragment in a plain AppCompatActivity and does MvvmCross's work by hand.
 * OnCreate loads the view model from the intent and saved state, then reuses or creates the
 * fragment and binds it. OnSaveInstanceState writes the fragment's state back through the same
 * converter. Each lifecycle callback forwards to the MvvmCross lifetime listener after the base
 * call.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using Selrerix.Hunt.ViewModels.HuntSearchViewModels;
using Microsoft.Maui.ApplicationModel;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using AndroidX.AppCompat.App;

namespace Selrerix.Hunt.Droid.Views.HuntSearchViews;

[Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
public class SearchHuntsActivity : AppCompatActivity, IMvxLayoutInflaterHolder
{
    private MvvmCross.Platforms.Android.Binding.Views.MvxLayoutInflater? _mvxLayoutInflater;
    private SearchHuntsFragment? _searchHuntsFragment;
    /// <summary>
    /// These three services are resolved from the IoC container on each access, not cached.
    /// </summary>
    private IMvxAndroidActivityLifetimeListener _activityLifetimeListener => Mvx.IoCProvider.Resolve<IMvxAndroidActivityLifetimeListener>();
    private IMvxAndroidViewModelLoader _androidViewModelLoader => Mvx.IoCProvider.Resolve<IMvxAndroidViewModelLoader>();
    private IMvxSavedStateConverter _savedStateConverter => Mvx.IoCProvider.Resolve<IMvxSavedStateConverter>();

    /// <summary>
    /// The MvvmCross inflater is created on first use, so layouts inflated through this activity go
    /// through MvvmCross.
    /// </summary>
    public override LayoutInflater LayoutInflater => _mvxLayoutInflater ??= new MvxLayoutInflater(this);

    protected override void OnCreate(Bundle? bundle)
    {
        base.OnCreate(bundle);
        Platform.Init(this, bundle);
        // On a fresh start the bundle is null, and the null-forgiving operator passes that on to
        // the listener unchanged.
        _activityLifetimeListener.OnCreate(this, bundle!);
        
        SetContentView(Resource.Layout.activity_search_hunt_container);
        
        // ViewModel
        var state = _savedStateConverter.Read(bundle);
        // The intent's request and the saved state determine which SearchHuntsViewModel instance
        // is loaded.
        var viewModel = (SearchHuntsViewModel) _androidViewModelLoader.Load(Intent!, state, typeof(SearchHuntsViewModel))!;
        
        // Fragment
        var fragmentExists = SupportFragmentManager.FindFragmentByTag("SearchHuntsFragment") != null;
        _searchHuntsFragment = SupportFragmentManager.FindFragmentByTag("SearchHuntsFragment") as SearchHuntsFragment ?? new SearchHuntsFragment();
        // The binding context and view model are set on every OnCreate, so a restored fragment is
        // rebound to the newly loaded view model.
        _searchHuntsFragment.BindingContext = new MvxAndroidBindingContext(this, this, viewModel)!;
        _searchHuntsFragment.ViewModel = viewModel;
        
        // The fragment is added only when it is new, which keeps a restored fragment from being
        // added twice.
        if (!fragmentExists)
        {
            SupportFragmentManager
                .BeginTransaction()
                .Replace(Resource.Id.content, _searchHuntsFragment, "SearchHuntsFragment")
                .Commit();
        }
    }

    public override bool OnOptionsItemSelected(IMenuItem item)
    {
        if (item.ItemId == Android.Resource.Id.Home)
        {
            OnBackPressed();
            return true;
        }
        
        // Items other than Home return false without calling the base.
        return false;
    }

    protected override void OnSaveInstanceState(Bundle outState)
    {
        base.OnSaveInstanceState(outState);
        // The fragment supplies the state bundle, which the converter stores in outState for the
        // next OnCreate to read.
        var outBundle = _searchHuntsFragment!.CreateSaveStateBundle();
        _savedStateConverter.Write(outState, outBundle);
    }

    protected override void OnPause()
    {
        base.OnPause();
        // This listener call and the ones in the other lifecycle overrides run after the base call
        // and let MvvmCross track this activity even though it does not derive from an MvvmCross
        // activity.
        _activityLifetimeListener.OnPause(this);
    }

    protected override void OnResume()
    {
        base.OnResume();
        _activityLifetimeListener.OnResume(this);
    }

    protected override void OnStart()
    {
        base.OnStart();
        _activityLifetimeListener.OnStart(this);
    }

    protected override void OnStop()
    {
        base.OnStop();
        _activityLifetimeListener.OnStop(this);
    }

    protected override void OnRestart()
    {
        base.OnRestart();
        _activityLifetimeListener.OnRestart(this);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        _activityLifetimeListener.OnDestroy(this);
    }
}

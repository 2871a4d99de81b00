// Stand-in for MvvmCross's Android views (not served by NuGet here): MvxActivity, MvxFragment, MvxDialogFragment and MvxBottomSheetDialogFragment, which get their view model, bind their layouts and pass their lifecycle to it.
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Google.Android.Material.BottomSheet;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Views
{
    public enum MvxActivityState
    {
        OnCreate,
        OnStart,
        OnRestart,
        OnResume,
        OnPause,
        OnStop,
        OnDestroy
    }

    public class MvxActivityEventArgs : EventArgs
    {
        public MvxActivityEventArgs(Activity activity, MvxActivityState activityState)
        {
            Activity = activity;
            ActivityState = activityState;
        }

        public Activity Activity { get; }
        public MvxActivityState ActivityState { get; }
    }

    /// <summary>A view with a view model as its data context and an Android binding context.</summary>
    public interface IMvxAndroidView : IMvxView, IMvxBindingContextOwner
    {
        object DataContext { get; set; }
    }

    /// <summary>
    /// OnCreate makes sure the setup has run, then takes the view model from the navigation request its intent carries,
    /// else has one made for the view model type of its generic argument (the launcher runs the app start first and
    /// takes the view model it navigates to). The lifecycle reaches the view model: ViewCreated (OnCreate), ViewAppearing
    /// (OnStart), ViewAppeared (OnResume), ViewDisappearing (OnPause), ViewDisappeared (OnStop), ViewDestroy (OnDestroy,
    /// which also clears the bindings). SetContentView(layout) inflates it with bindings to the view model.
    /// </summary>
    public abstract class MvxActivity : AppCompatActivity, IMvxAndroidView, IMvxLayoutInflaterHolder
    {
        private IMvxViewModel _viewModel;
        private LayoutInflater _layoutInflater;

        protected MvxActivity() => BindingContext = new MvxAndroidBindingContext(this, this);

        public IMvxAndroidBindingContext BindingContext { get; set; }

        IMvxBindingContext IMvxBindingContextOwner.BindingContext
        {
            get => BindingContext;
            set => BindingContext = (IMvxAndroidBindingContext)value;
        }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public IMvxViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                if (ReferenceEquals(_viewModel, value)) return;
                _viewModel = value;
                DataContext = value;
                OnViewModelSet();
            }
        }

        /// <summary>
        /// Only this property hands out the binding inflater here. The MvvmCross MvxActivity
        /// instead wraps its base context in AttachBaseContext, so inflaters taken from the context
        /// bind as well.
        /// </summary>
        public override LayoutInflater LayoutInflater => _layoutInflater ??= new MvxLayoutInflater(this);

        private static IMvxAndroidActivityLifetimeListener Listener
            => Mvx.IoCProvider != null && Mvx.IoCProvider.TryResolve(out IMvxAndroidActivityLifetimeListener listener) ? listener : null;

        protected virtual void OnViewModelSet()
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(ApplicationContext).EnsureInitialized();
            base.OnCreate(bundle);
            Listener?.OnCreate(this, bundle);
            if (ViewModel == null)
            {
                var savedState = Mvx.IoCProvider.Resolve<IMvxSavedStateConverter>().Read(bundle);
                ViewModel = Mvx.IoCProvider.Resolve<IMvxAndroidViewModelLoader>().Load(Intent, savedState, MvxViewsContainer.FindViewModelType(GetType()));
            }
            ViewModel?.ViewCreated();
        }

        public override void SetContentView(int layoutResId) => SetContentView(BindingContext.BindingInflate(layoutResId, null));

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            MvxAndroidViewsContainer.TakeRequest(intent);
        }

        protected override void OnStart()
        {
            base.OnStart();
            Listener?.OnStart(this);
            ViewModel?.ViewAppearing();
        }

        protected override void OnRestart()
        {
            base.OnRestart();
            Listener?.OnRestart(this);
        }

        protected override void OnResume()
        {
            base.OnResume();
            Listener?.OnResume(this);
            ViewModel?.ViewAppeared();
        }

        protected override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            Listener?.OnPause(this);
            base.OnPause();
        }

        protected override void OnStop()
        {
            base.OnStop();
            Listener?.OnStop(this);
            ViewModel?.ViewDisappeared();
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            if (ViewModel != null && Mvx.IoCProvider.TryResolve(out IMvxSavedStateConverter converter))
                converter.Write(outState, this.CreateSaveStateBundle());
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Listener?.OnDestroy(this);
            ViewModel?.ViewDestroy(IsFinishing);
            BindingContext.ClearAllBindings();
        }
    }

    public abstract class MvxActivity<TViewModel> : MvxActivity, IMvxBindingContextOwner<TViewModel>
        where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }

    public static class MvxViewExtensions
    {
        /// <summary>The view model's saved state (SaveState into a new bundle).</summary>
        public static IMvxBundle CreateSaveStateBundle(this IMvxView view)
        {
            var bundle = new MvxBundle();
            view.ViewModel?.SaveState(bundle);
            return bundle;
        }
    }
}

namespace MvvmCross.Platforms.Android.Views.Fragments
{
    public interface IMvxFragmentView : IMvxAndroidView
    {
        void OnViewModelSet();
    }

    public static class MvxFragmentExtensions
    {
        /// <summary>Loads the request's view model (container construction, Prepare, Initialize) into the fragment.</summary>
        public static void LoadViewModelFrom(this IMvxFragmentView fragment, MvxViewModelRequest request, IMvxBundle savedState = null)
            => fragment.ViewModel = request.ViewModelInstance ?? Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(request, savedState);
    }

    /// <summary>
    /// What the three MvvmCross fragment kinds share: a binding context inflating through the host activity, the view
    /// model (made for the generic argument's type in OnCreate when nobody set one) and its lifecycle calls:
    /// ViewCreated (OnCreate), ViewAppearing (OnStart), ViewAppeared (OnResume), ViewDisappearing (OnPause),
    /// ViewDisappeared (OnStop), ViewDestroy (OnDestroy); the bindings are cleared with the view.
    /// </summary>
    internal sealed class MvxFragmentCore
    {
        private readonly Fragment _fragment;
        private readonly IMvxFragmentView _view;
        private IMvxViewModel _viewModel;

        public MvxFragmentCore(Fragment fragment, IMvxFragmentView view, IMvxLayoutInflaterHolder holder)
        {
            _fragment = fragment;
            _view = view;
            BindingContext = new MvxAndroidBindingContext(null, holder);
        }

        public IMvxAndroidBindingContext BindingContext;

        public IMvxViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                if (ReferenceEquals(_viewModel, value)) return;
                _viewModel = value;
                BindingContext.DataContext = value;
                _view.OnViewModelSet();
            }
        }

        public void OnCreate()
        {
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(Application.Context).EnsureInitialized();
            if (_view.ViewModel == null && MvxViewsContainer.FindViewModelType(_fragment.GetType()) is Type viewModelType)
                _view.ViewModel = Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(new MvxViewModelRequest(viewModelType), null);
            _view.ViewModel?.ViewCreated();
        }

        public void OnDestroy() => _view.ViewModel?.ViewDestroy(_fragment.IsRemoving || _fragment.Activity?.IsFinishing != false);
    }

    public abstract class MvxFragment : Fragment, IMvxFragmentView, IMvxLayoutInflaterHolder
    {
        private readonly MvxFragmentCore _core;

        protected MvxFragment() => _core = new MvxFragmentCore(this, this, this);

        public IMvxAndroidBindingContext BindingContext
        {
            get => _core.BindingContext;
            set => _core.BindingContext = value;
        }

        IMvxBindingContext IMvxBindingContextOwner.BindingContext
        {
            get => BindingContext;
            set => BindingContext = (IMvxAndroidBindingContext)value;
        }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public IMvxViewModel ViewModel
        {
            get => _core.ViewModel;
            set => _core.ViewModel = value;
        }

        public virtual void OnViewModelSet()
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _core.OnCreate();
        }

        public override void OnStart()
        {
            base.OnStart();
            ViewModel?.ViewAppearing();
        }

        public override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppeared();
        }

        public override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            base.OnPause();
        }

        public override void OnStop()
        {
            base.OnStop();
            ViewModel?.ViewDisappeared();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            BindingContext.ClearAllBindings();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            _core.OnDestroy();
        }
    }

    public abstract class MvxFragment<TViewModel> : MvxFragment, IMvxBindingContextOwner<TViewModel>
        where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }

    public abstract class MvxDialogFragment : DialogFragment, IMvxFragmentView, IMvxLayoutInflaterHolder
    {
        private readonly MvxFragmentCore _core;

        protected MvxDialogFragment() => _core = new MvxFragmentCore(this, this, this);

        public IMvxAndroidBindingContext BindingContext
        {
            get => _core.BindingContext;
            set => _core.BindingContext = value;
        }

        IMvxBindingContext IMvxBindingContextOwner.BindingContext
        {
            get => BindingContext;
            set => BindingContext = (IMvxAndroidBindingContext)value;
        }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public IMvxViewModel ViewModel
        {
            get => _core.ViewModel;
            set => _core.ViewModel = value;
        }

        public virtual void OnViewModelSet()
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _core.OnCreate();
        }

        public override void OnStart()
        {
            base.OnStart();
            ViewModel?.ViewAppearing();
        }

        public override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppeared();
        }

        public override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            base.OnPause();
        }

        public override void OnStop()
        {
            base.OnStop();
            ViewModel?.ViewDisappeared();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            BindingContext.ClearAllBindings();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            _core.OnDestroy();
        }
    }

    public abstract class MvxDialogFragment<TViewModel> : MvxDialogFragment, IMvxBindingContextOwner<TViewModel>
        where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }
}

namespace MvvmCross.DroidX.Material
{
    public abstract class MvxBottomSheetDialogFragment : BottomSheetDialogFragment, IMvxFragmentView, IMvxLayoutInflaterHolder
    {
        private readonly MvxFragmentCore _core;

        protected MvxBottomSheetDialogFragment() => _core = new MvxFragmentCore(this, this, this);

        public IMvxAndroidBindingContext BindingContext
        {
            get => _core.BindingContext;
            set => _core.BindingContext = value;
        }

        IMvxBindingContext IMvxBindingContextOwner.BindingContext
        {
            get => BindingContext;
            set => BindingContext = (IMvxAndroidBindingContext)value;
        }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public IMvxViewModel ViewModel
        {
            get => _core.ViewModel;
            set => _core.ViewModel = value;
        }

        public virtual void OnViewModelSet()
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _core.OnCreate();
        }

        public override void OnStart()
        {
            base.OnStart();
            ViewModel?.ViewAppearing();
        }

        public override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppeared();
        }

        public override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            base.OnPause();
        }

        public override void OnStop()
        {
            base.OnStop();
            ViewModel?.ViewDisappeared();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            BindingContext.ClearAllBindings();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            _core.OnDestroy();
        }
    }

    public abstract class MvxBottomSheetDialogFragment<TViewModel> : MvxBottomSheetDialogFragment, IMvxBindingContextOwner<TViewModel>
        where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }
}

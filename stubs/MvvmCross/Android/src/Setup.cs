// Stand-in for MvvmCross's Android setup (not served by NuGet here): MvxAndroidSetup and its singleton, activity lifetime monitor, main-thread dispatcher, saved state, and the views container that gives each activity its view model.
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using MvvmCross.Base;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
using MvvmCross.Core;
using MvvmCross.Exceptions;
using MvvmCross.IoC;
using MvvmCross.Logging;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Plugin.Visibility;
using MvvmCross.UI;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android
{
    public interface IMvxAndroidCurrentTopActivity
    {
        Activity Activity { get; }
    }
}

namespace MvvmCross.Platforms.Android.Core
{
    public interface IMvxAndroidActivityLifetimeListener
    {
        event EventHandler<MvxActivityEventArgs> ActivityChanged;
        void OnCreate(Activity activity, Bundle bundle);
        void OnStart(Activity activity);
        void OnRestart(Activity activity);
        void OnResume(Activity activity);
        void OnPause(Activity activity);
        void OnStop(Activity activity);
        void OnDestroy(Activity activity);
    }

    public interface IMvxSavedStateConverter
    {
        IMvxBundle Read(Bundle bundle);
        void Write(Bundle bundle, IMvxBundle savedState);
    }

    /// <summary>Keeps a view model's saved state (IMvxBundle.Data) as a bundle inside the activity's instance-state bundle.</summary>
    public class MvxSavedStateConverter : IMvxSavedStateConverter
    {
        private const string Key = "MvxSaveState";

        public IMvxBundle Read(Bundle bundle)
        {
            var saved = bundle?.GetBundle(Key);
            return saved == null ? null : new MvxBundle(saved.KeySet().ToDictionary(k => k, k => saved.GetString(k)));
        }

        public void Write(Bundle bundle, IMvxBundle savedState)
        {
            if (bundle == null || savedState?.Data == null || savedState.Data.Count == 0) return;
            var saved = new Bundle();
            foreach (var (key, value) in savedState.Data) saved.PutString(key, value);
            bundle.PutBundle(Key, saved);
        }
    }

    /// <summary>
    /// Hears the lifecycle of the MvvmCross activities (and of activities that report themselves): raises
    /// ActivityChanged, keeps the current top activity and the live ones, and raises the app's lifetime events
    /// (Launching on the first activity, Deactivated when none is started, ActivatedFromMemory when one starts again).
    /// </summary>
    public class MvxAndroidLifetimeMonitor : MvxLifetimeMonitor, IMvxAndroidActivityLifetimeListener, IMvxAndroidCurrentTopActivity
    {
        private readonly List<Activity> _activities = new();
        private int _started;
        private bool _launched;
        private bool _deactivated;

        public event EventHandler<MvxActivityEventArgs> ActivityChanged;

        public Activity Activity { get; private set; }

        /// <summary>Activities created and not yet destroyed, oldest first.</summary>
        public IReadOnlyList<Activity> Activities
        {
            get { lock (_activities) return _activities.ToList(); }
        }

        public void OnCreate(Activity activity, Bundle bundle)
        {
            lock (_activities) _activities.Add(activity);
            Activity = activity;
            if (!_launched)
            {
                _launched = true;
                FireLifetimeChanged(MvxLifetimeEvent.Launching);
            }
            Raise(activity, MvxActivityState.OnCreate);
        }

        public void OnStart(Activity activity)
        {
            Activity = activity;
            if (_started++ == 0 && _deactivated)
            {
                _deactivated = false;
                FireLifetimeChanged(MvxLifetimeEvent.ActivatedFromMemory);
            }
            Raise(activity, MvxActivityState.OnStart);
        }

        public void OnRestart(Activity activity) => Raise(activity, MvxActivityState.OnRestart);

        public void OnResume(Activity activity)
        {
            Activity = activity;
            Raise(activity, MvxActivityState.OnResume);
        }

        public void OnPause(Activity activity) => Raise(activity, MvxActivityState.OnPause);

        public void OnStop(Activity activity)
        {
            if (_started > 0 && --_started == 0)
            {
                _deactivated = true;
                FireLifetimeChanged(MvxLifetimeEvent.Deactivated);
            }
            Raise(activity, MvxActivityState.OnStop);
        }

        public void OnDestroy(Activity activity)
        {
            lock (_activities)
            {
                _activities.Remove(activity);
                if (Activity == activity) Activity = _activities.LastOrDefault(a => !a.IsFinishing);
            }
            Raise(activity, MvxActivityState.OnDestroy);
        }

        private void Raise(Activity activity, MvxActivityState state) => ActivityChanged?.Invoke(this, new MvxActivityEventArgs(activity, state));
    }

    /// <summary>Runs work through the Android main thread's synchronization context.</summary>
    public class MvxAndroidMainThreadDispatcher : IMvxMainThreadAsyncDispatcher
    {
        public Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true)
            => ExecuteOnMainThreadAsync(() =>
            {
                action();
                return Task.CompletedTask;
            }, maskExceptions);

        public Task ExecuteOnMainThreadAsync(Func<Task> action, bool maskExceptions = true)
        {
            var done = new TaskCompletionSource();
            Application.SynchronizationContext.Post(async _ =>
            {
                try
                {
                    await action();
                    done.SetResult();
                }
                catch (Exception e) when (maskExceptions)
                {
                    MvxLogHost.Error(e, "Exception masked on the main thread");
                    done.SetResult();
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            }, null);
            return done.Task;
        }
    }

    /// <summary>
    /// The Android setup on top of MvxSetup. First chance: lifetime monitor (activity listener, current top
    /// activity), saved-state converter, target binding registry. Then the core services with this platform's
    /// dispatcher, views container and presenter, the app, and the value converters (with Visibility and
    /// InvertedVisibility). Last: every view (activity, fragment) of the loaded app assemblies is mapped to the
    /// view model of its generic argument, and FillTargetFactories registers the named target bindings.
    /// </summary>
    public abstract class MvxAndroidSetup : MvxSetup
    {
        private readonly MvxAndroidLifetimeMonitor _lifetimeMonitor = new();
        private readonly MvxTargetBindingFactoryRegistry _targetBindings = new();
        private MvxAndroidViewsContainer _views;

        protected override void InitializeFirstChance(IMvxIoCProvider iocProvider)
        {
            iocProvider.RegisterSingleton<IMvxAndroidActivityLifetimeListener>(_lifetimeMonitor);
            iocProvider.RegisterSingleton<IMvxAndroidCurrentTopActivity>(_lifetimeMonitor);
            iocProvider.RegisterSingleton<IMvxSavedStateConverter>(new MvxSavedStateConverter());
            iocProvider.RegisterSingleton<IMvxTargetBindingFactoryRegistry>(_targetBindings);
            MvxBaseVisibilityValueConverter.ToNative = v => MvvmCross.Binding.MvxBindingHelpers.ConvertTo(v, typeof(ViewStates));
            base.InitializeFirstChance(iocProvider);
        }

        public override void InitializeSecondary()
        {
            base.InitializeSecondary();
            Mvx.IoCProvider.RegisterSingleton<IMvxAndroidViewModelLoader>(_views);
            _views.AddViews(AppDomain.CurrentDomain.GetAssemblies());
            MvxAndroidTargetBindings.Register(_targetBindings);
            FillTargetFactories(_targetBindings);
        }

        protected override void InitializeLifetimeMonitor(IMvxIoCProvider iocProvider)
            => iocProvider.RegisterSingleton<IMvxLifetime>(_lifetimeMonitor);

        protected override IMvxMainThreadAsyncDispatcher CreateMainThreadDispatcher() => new MvxAndroidMainThreadDispatcher();

        protected override IMvxViewsContainer CreateViewsContainer() => _views = new MvxAndroidViewsContainer();

        protected override IMvxAndroidViewPresenter CreateViewPresenter() => new MvxAndroidViewPresenter(null);

        protected override void FillValueConverters(IMvxValueConverterRegistry registry)
        {
            registry.AddOrOverwrite("Visibility", new MvxVisibilityValueConverter());
            registry.AddOrOverwrite("InvertedVisibility", new MvxInvertedVisibilityValueConverter());
        }

        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
        }
    }

    public abstract class MvxAndroidSetup<TApplication> : MvxAndroidSetup where TApplication : class, IMvxApplication, new()
    {
        protected override IMvxApplication CreateApp() => Mvx.IoCProvider.IoCConstruct<TApplication>();
    }

    /// <summary>
    /// The one setup of the process: the app's class named Setup (an MvxAndroidSetup) found among the loaded
    /// assemblies, initialized once by EnsureInitialized (other threads wait; a nested call returns at once).
    /// </summary>
    public sealed class MvxAndroidSetupSingleton
    {
        private static readonly object Lock = new();
        private static MvxAndroidSetupSingleton _instance;
        private int _state;

        private MvxAndroidSetupSingleton(MvxAndroidSetup setup) => Setup = setup;

        /// <summary>For a new app process: the next EnsureSingletonAvailable creates a new Setup, and the container is gone.</summary>
        public static void Reset()
        {
            lock (Lock)
            {
                _instance = null;
                Mvx.IoCProvider = null;
            }
        }

        public MvxAndroidSetup Setup { get; }

        public static MvxAndroidSetupSingleton EnsureSingletonAvailable(Context applicationContext)
        {
            lock (Lock)
            {
                if (_instance != null) return _instance;
                var candidates = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                    .SelectMany(a =>
                    {
                        try { return a.GetTypes(); }
                        catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
                    })
                    .Where(t => t.Name == "Setup" && !t.IsAbstract && typeof(MvxAndroidSetup).IsAssignableFrom(t))
                    .ToList();
                if (candidates.Count != 1)
                    throw new MvxException(candidates.Count == 0
                        ? "No class named Setup deriving from MvxAndroidSetup in the loaded assemblies"
                        : "More than one Setup class: " + string.Join(", ", candidates.Select(t => t.FullName)));
                return _instance = new MvxAndroidSetupSingleton((MvxAndroidSetup)Activator.CreateInstance(candidates[0]));
            }
        }

        public void EnsureInitialized()
        {
            lock (Lock)
            {
                if (_state != 0) return;
                _state = 1;
                try
                {
                    Setup.InitializePrimary();
                    Setup.InitializeSecondary();
                    _state = 2;
                }
                catch
                {
                    _state = 0;
                    throw;
                }
            }
        }
    }
}

namespace MvvmCross.Platforms.Android.Views
{
    public interface IMvxAndroidViewModelLoader
    {
        /// <summary>The view model for an activity started with this intent.</summary>
        IMvxViewModel Load(Intent intent, IMvxBundle savedState, Type viewModelType);
    }

    /// <summary>
    /// Maps views to view models, carries navigation requests to activities through their intents, and loads an
    /// activity's view model. An activity started without a request (the launcher) runs the app start
    /// (IMvxAppStart) when it has not run yet and takes the view model the app start navigates to for it.
    /// </summary>
    public class MvxAndroidViewsContainer : MvxViewsContainer, IMvxAndroidViewModelLoader
    {
        public const string ExtraKey = "MvxLaunchData";
        private static readonly ConcurrentDictionary<string, MvxViewModelRequest> Requests = new();
        private static Launch _launching;

        /// <summary>Maps every concrete MvvmCross view of these assemblies to the view model of its generic argument.</summary>
        public void AddViews(IEnumerable<Assembly> assemblies)
        {
            var own = typeof(MvxAndroidViewsContainer).Assembly;
            foreach (var assembly in assemblies.Where(a => !a.IsDynamic && (a == own || a.GetReferencedAssemblies().Any(r => r.Name == own.GetName().Name))))
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var type in types.Where(t => !t.IsAbstract && !t.ContainsGenericParameters && typeof(IMvxView).IsAssignableFrom(t)))
                    if (FindViewModelType(type) is Type viewModelType)
                        Add(type, viewModelType);
            }
        }

        public Intent GetIntentFor(MvxViewModelRequest request)
        {
            var viewType = GetViewType(request.ViewModelType) ?? throw new MvxException($"No view for {request.ViewModelType?.FullName}");
            var key = Guid.NewGuid().ToString("N");
            Requests[key] = request;
            return new Intent(Application.Context, viewType).PutExtra(ExtraKey, key);
        }

        /// <summary>Takes the navigation request an intent carries (null when none).</summary>
        public static MvxViewModelRequest TakeRequest(Intent intent)
            => intent?.GetStringExtra(ExtraKey) is string key && Requests.TryRemove(key, out var request) ? request : null;

        public IMvxViewModel Load(Intent intent, IMvxBundle savedState, Type viewModelType)
        {
            var loader = Mvx.IoCProvider.Resolve<IMvxViewModelLoader>();
            var request = TakeRequest(intent);
            if (request != null)
                return request.ViewModelInstance ?? loader.LoadViewModel(request, savedState);
            if (viewModelType == null) return null;
            return RunAppStart(viewModelType) ?? loader.LoadViewModel(new MvxViewModelRequest(viewModelType), savedState);
        }

        /// <summary>
        /// Runs the app start if it has not run: waits (running posted main-thread work) until it shows this view
        /// model type, which then is this activity's, or until it ends without doing so (null).
        /// </summary>
        private static IMvxViewModel RunAppStart(Type viewModelType)
        {
            if (!Mvx.IoCProvider.TryResolve(out IMvxAppStart appStart) || appStart.IsStarted) return null;
            var result = new TaskCompletionSource<IMvxViewModel>();
            _launching = new Launch(viewModelType, result);
            try
            {
                var start = appStart.StartAsync();
                var either = Task.WhenAny(result.Task, start);
                while (!either.Wait(10)) Device.RunPending();
                if (start.IsFaulted) MvxLogHost.Error(start.Exception, "App start failed");
                return result.Task.IsCompleted ? result.Task.Result : null;
            }
            finally
            {
                _launching = null;
            }
        }

        /// <summary>Hands the request's view model to the activity being launched, if it waits for this type.</summary>
        public static bool HandToLaunchingActivity(MvxViewModelRequest request)
        {
            var launching = _launching;
            if (launching == null || launching.ViewModelType != request.ViewModelType || request.ViewModelInstance == null) return false;
            return Interlocked.CompareExchange(ref _launching, null, launching) == launching && launching.Result.TrySetResult(request.ViewModelInstance);
        }

        private sealed record Launch(Type ViewModelType, TaskCompletionSource<IMvxViewModel> Result);
    }
}

namespace MvvmCross.Plugin.Visibility
{
    /// <summary>"Visibility": visible for true, a non-empty text, a non-zero number or any other non-null value; collapsed otherwise.</summary>
    public class MvxVisibilityValueConverter : MvxBaseVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
            => IsTrue(value) ? MvxVisibility.Visible : MvxVisibility.Collapsed;

        internal static bool IsTrue(object value) => value switch
        {
            null => false,
            bool b => b,
            string s => s.Length > 0,
            IConvertible c when value.GetType().IsPrimitive || value is decimal => c.ToDouble(CultureInfo.InvariantCulture) != 0,
            _ => true
        };
    }

    public class MvxInvertedVisibilityValueConverter : MvxBaseVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
            => MvxVisibilityValueConverter.IsTrue(value) ? MvxVisibility.Collapsed : MvxVisibility.Visible;
    }
}

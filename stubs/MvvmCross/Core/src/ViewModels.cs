// Stand-in for MvvmCross (not served by NuGet here): view models and their lifecycle, bundles, requests, loader, application/app start, interactions, observable collection.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using MvvmCross.Base;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Navigation.EventArguments;
using MvvmCross.Plugin;

namespace MvvmCross.ViewModels
{
    public abstract class MvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>When true (default) PropertyChanged is raised through the main-thread dispatcher.</summary>
        public bool ShouldAlwaysRaiseInpcOnUserInterfaceThread { get; set; } = true;

        public Task RaisePropertyChanged([CallerMemberName] string whichProperty = "")
            => RaisePropertyChanged(new PropertyChangedEventArgs(whichProperty));

        public virtual Task RaisePropertyChanged(PropertyChangedEventArgs changedArgs)
        {
            if (!ShouldAlwaysRaiseInpcOnUserInterfaceThread)
            {
                PropertyChanged?.Invoke(this, changedArgs);
                return Task.CompletedTask;
            }
            return MvxMainThreadAsyncDispatcher.Current.ExecuteOnMainThreadAsync(() => PropertyChanged?.Invoke(this, changedArgs));
        }

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }
    }

    public interface IMvxBundle
    {
        IDictionary<string, string> Data { get; }
    }

    public class MvxBundle : IMvxBundle
    {
        public MvxBundle() : this(null) { }
        public MvxBundle(IDictionary<string, string> data) => Data = data ?? new Dictionary<string, string>();
        public IDictionary<string, string> Data { get; }
    }

    public interface IMvxViewModel : INotifyPropertyChanged
    {
        void ViewCreated();
        void ViewAppearing();
        void ViewAppeared();
        void ViewDisappearing();
        void ViewDisappeared();
        void ViewDestroy(bool viewFinishing = true);
        void Prepare();
        Task Initialize();
        /// <summary>The running Initialize() started by the loader.</summary>
        Task InitializeTask { get; set; }
        void SaveState(IMvxBundle state);
        void ReloadState(IMvxBundle state);
    }

    public interface IMvxViewModel<TParameter> : IMvxViewModel
    {
        void Prepare(TParameter parameter);
    }

    public abstract class MvxViewModel : MvxNotifyPropertyChanged, IMvxViewModel
    {
        protected MvxViewModel() { }

        public IMvxMainThreadAsyncDispatcher AsyncDispatcher => MvxMainThreadAsyncDispatcher.Current;

        /// <summary>
        /// InitializeTask is a plain Task in this stub; in MvvmCross it is an MvxNotifyTask that
        /// wraps the running Initialize task.
        /// </summary>
        public Task InitializeTask { get; set; }

        public virtual void ViewCreated() { }
        public virtual void ViewAppearing() { }
        public virtual void ViewAppeared() { }
        public virtual void ViewDisappearing() { }
        public virtual void ViewDisappeared() { }
        public virtual void ViewDestroy(bool viewFinishing = true) { }
        public virtual void Prepare() { }
        public virtual Task Initialize() => Task.CompletedTask;

        public void SaveState(IMvxBundle state) => SaveStateToBundle(state);
        public void ReloadState(IMvxBundle state) => ReloadFromBundle(state);

        protected virtual void SaveStateToBundle(IMvxBundle bundle) { }
        protected virtual void ReloadFromBundle(IMvxBundle state) { }
    }

    public class MvxViewModelRequest
    {
        public MvxViewModelRequest() { }

        public MvxViewModelRequest(Type viewModelType, IMvxBundle parameterBundle = null, IMvxBundle presentationBundle = null)
        {
            ViewModelType = viewModelType;
            ParameterValues = parameterBundle?.Data;
            PresentationValues = presentationBundle?.Data;
        }

        public Type ViewModelType { get; set; }
        public IDictionary<string, string> ParameterValues { get; set; }
        public IDictionary<string, string> PresentationValues { get; set; }
        /// <summary>Set by navigation: the already created and prepared view model the view must show.</summary>
        public IMvxViewModel ViewModelInstance { get; set; }
    }

    public class MvxViewModelRequest<TViewModel> : MvxViewModelRequest where TViewModel : IMvxViewModel
    {
        public MvxViewModelRequest(IMvxBundle parameterBundle = null, IMvxBundle presentationBundle = null)
            : base(typeof(TViewModel), parameterBundle, presentationBundle) { }
    }

    public class MvxPresentationHint
    {
        public MvxPresentationHint() : this((MvxBundle)null) { }
        public MvxPresentationHint(MvxBundle body) => Body = body ?? new MvxBundle();
        public MvxBundle Body { get; }
    }

    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null);
        IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null);
    }

    /// <summary>
    /// Creates view models through the container (constructor injection) and runs their start:
    /// ReloadState(savedState), Prepare(), Prepare(param), then starts Initialize() into InitializeTask.
    /// A request that already carries ViewModelInstance returns that instance untouched.
    /// </summary>
    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        public IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null)
            => Load(request, savedState, null);

        public IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null)
            => Load(request, savedState, vm =>
            {
                if (vm is not IMvxViewModel<TParameter> withParam)
                    throw new MvvmCross.Exceptions.MvxException($"{vm.GetType().FullName} does not take a {typeof(TParameter).FullName} parameter");
                withParam.Prepare(param);
            });

        private static IMvxViewModel Load(MvxViewModelRequest request, IMvxBundle savedState, Action<IMvxViewModel> prepareParameter)
        {
            if (request.ViewModelInstance != null)
                return request.ViewModelInstance;
            var viewModel = (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(request.ViewModelType);
            if (savedState != null)
                viewModel.ReloadState(savedState);
            viewModel.Prepare();
            prepareParameter?.Invoke(viewModel);
            viewModel.InitializeTask = Start(viewModel.Initialize);
            return viewModel;
        }

        private static Task Start(Func<Task> initialize)
        {
            try
            {
                return initialize() ?? Task.CompletedTask;
            }
            catch (Exception e)
            {
                return Task.FromException(e);
            }
        }
    }

    public interface IMvxApplication
    {
        void LoadPlugins(IMvxPluginManager pluginManager);
        void Initialize();
        Task Startup();
    }

    public class MvxApplication : IMvxApplication
    {
        public virtual void LoadPlugins(IMvxPluginManager pluginManager) { }

        public virtual void Initialize() { }

        /// <summary>Awaited by MvxAppStart before the first view model is shown.</summary>
        public virtual Task Startup() => Task.CompletedTask;

        /// <summary>Creatable classes of the app's own assembly (the assembly of the MvxApplication subclass).</summary>
        protected IEnumerable<Type> CreatableTypes() => GetType().Assembly.CreatableTypes();

        protected void RegisterCustomAppStart<TMvxAppStart>() where TMvxAppStart : class, IMvxAppStart
            => Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IMvxAppStart, TMvxAppStart>();
    }

    public interface IMvxAppStart
    {
        void Start(object hint = null);
        Task StartAsync(object hint = null);
        bool IsStarted { get; }
        void ResetStart();
    }

    public abstract class MvxAppStart : IMvxAppStart
    {
        protected readonly IMvxApplication Application;
        protected readonly IMvxNavigationService NavigationService;
        private int _started;

        protected MvxAppStart(IMvxApplication application, IMvxNavigationService navigationService)
        {
            Application = application;
            NavigationService = navigationService;
        }

        public bool IsStarted => _started != 0;

        /// <summary>Fire-and-forget form of StartAsync (a fault is logged).</summary>
        public void Start(object hint = null)
            => StartAsync(hint).ContinueWith(t => MvvmCross.Logging.MvxLogHost.Error(t.Exception, "App start failed"), TaskContinuationOptions.OnlyOnFaulted);

        /// <summary>Runs once until ResetStart: application.Startup(), then NavigateToFirstViewModel(hint).</summary>
        public async Task StartAsync(object hint = null)
        {
            if (Interlocked.Exchange(ref _started, 1) != 0)
                return;
            await Application.Startup();
            await NavigateToFirstViewModel(hint);
        }

        public void ResetStart() => _started = 0;

        protected abstract Task NavigateToFirstViewModel(object hint = null);
    }

    public interface IMvxInteraction
    {
        event EventHandler Requested;
    }

    public class MvxInteraction : IMvxInteraction
    {
        public event EventHandler Requested;
        public void Raise() => Requested?.Invoke(this, EventArgs.Empty);
    }

    public interface IMvxInteraction<T>
    {
        event EventHandler<MvxValueEventArgs<T>> Requested;
    }

    public class MvxInteraction<T> : IMvxInteraction<T>
    {
        public event EventHandler<MvxValueEventArgs<T>> Requested;
        public void Raise(T request) => Requested?.Invoke(this, new MvxValueEventArgs<T>(request));
    }

    public class MvxObservableCollection<T> : ObservableCollection<T>
    {
        public MvxObservableCollection() { }
        public MvxObservableCollection(IEnumerable<T> items) : base(items) { }

        /// <summary>Appends the items with one Add notification.</summary>
        public void AddRange(IEnumerable<T> items)
        {
            CheckReentrancy();
            var added = items.ToList();
            if (added.Count == 0) return;
            var start = Count;
            foreach (var item in added) Items.Add(item);
            RaiseChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, added, start));
        }

        /// <summary>Replaces the whole content with one Reset notification.</summary>
        public void ReplaceWith(IEnumerable<T> items)
        {
            CheckReentrancy();
            var list = items.ToList();
            Items.Clear();
            foreach (var item in list) Items.Add(item);
            RaiseChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>Makes the content equal to items (same order), keeping items present in both and notifying per change.</summary>
        public void SwitchTo(IEnumerable<T> items)
        {
            var target = items.ToList();
            for (var i = Count - 1; i >= 0; i--)
                if (!target.Contains(this[i])) RemoveAt(i);
            for (var i = 0; i < target.Count; i++)
            {
                if (i < Count && EqualityComparer<T>.Default.Equals(this[i], target[i])) continue;
                var existing = IndexOf(target[i]);
                if (existing > i) Move(existing, i);
                else Insert(i, target[i]);
            }
            while (Count > target.Count) RemoveAt(Count - 1);
        }

        private void RaiseChanged(NotifyCollectionChangedEventArgs args)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(args);
        }
    }
}

// Stand-in for MvvmCross (not served by NuGet here): the platform-independent setup sequence a platform setup (MvxAndroidSetup) builds on.
using Microsoft.Extensions.Logging;
using MvvmCross.Base;
using MvvmCross.Converters;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Core
{
    /// <summary>
    /// InitializePrimary: new container (Mvx.IoCProvider), logging (ILoggerFactory, ILogger&lt;T&gt;), main-thread dispatcher.
    /// InitializeSecondary: InitializeFirstChance, core services (plugin manager, view model loader, navigation,
    /// views container, converter registry, presenter), InitializeLifetimeMonitor, then the app: LoadPlugins,
    /// Initialize (its registrations win over first-chance ones), FillValueConverters.
    /// </summary>
    public abstract class MvxSetup
    {
        public bool IsInitialized { get; private set; }

        public virtual void InitializePrimary()
        {
            var iocProvider = new MvxIoCProvider();
            Mvx.IoCProvider = iocProvider;
            iocProvider.RegisterSingleton<IMvxIoCProvider>(iocProvider);
            var logFactory = CreateLogFactory();
            var logProvider = CreateLogProvider();
            if (logProvider != null)
                logFactory.AddProvider(logProvider);
            iocProvider.RegisterSingleton<ILoggerFactory>(logFactory);
            iocProvider.RegisterType(typeof(ILogger<>), typeof(Logger<>));
            iocProvider.RegisterSingleton<IMvxMainThreadAsyncDispatcher>(CreateMainThreadDispatcher());
        }

        /// <summary>
        /// Registers far fewer services than the MvvmCross setup, which also prepares settings,
        /// string-to-type parsing and more, and ends with an InitializeLastChance hook; this stub
        /// has no such hook, so nothing overridable runs after FillValueConverters.
        /// </summary>
        public virtual void InitializeSecondary()
        {
            var iocProvider = Mvx.IoCProvider;
            InitializeFirstChance(iocProvider);
            var pluginManager = new MvxPluginManager();
            iocProvider.RegisterSingleton<IMvxPluginManager>(pluginManager);
            iocProvider.RegisterSingleton<IMvxViewModelLoader>(new MvxViewModelLoader());
            iocProvider.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService());
            iocProvider.RegisterSingleton<IMvxViewsContainer>(CreateViewsContainer());
            var converters = new MvxValueConverterRegistry();
            iocProvider.RegisterSingleton<IMvxValueConverterRegistry>(converters);
            iocProvider.RegisterSingleton<IMvxValueConverterLookup>(converters);
            var presenter = CreateViewPresenter();
            if (presenter != null)
                iocProvider.RegisterSingleton<IMvxViewPresenter>(presenter);
            InitializeLifetimeMonitor(iocProvider);

            var app = CreateApp();
            iocProvider.RegisterSingleton<IMvxApplication>(app);
            app.LoadPlugins(pluginManager);
            app.Initialize();
            FillValueConverters(converters);
            IsInitialized = true;
        }

        /// <summary>Both phases, once.</summary>
        public void Initialize()
        {
            if (IsInitialized) return;
            InitializePrimary();
            InitializeSecondary();
        }

        protected abstract IMvxApplication CreateApp();

        protected virtual void InitializeFirstChance(IMvxIoCProvider iocProvider) { }

        protected virtual void InitializeLifetimeMonitor(IMvxIoCProvider iocProvider)
            => iocProvider.RegisterSingleton<IMvxLifetime>(new MvxLifetimeMonitor());

        protected virtual ILoggerProvider CreateLogProvider() => null;

        protected virtual ILoggerFactory CreateLogFactory() => new LoggerFactory();

        protected virtual IMvxMainThreadAsyncDispatcher CreateMainThreadDispatcher() => MvxMainThreadAsyncDispatcher.Inline;

        protected virtual IMvxViewPresenter CreateViewPresenter() => null;

        protected virtual IMvxViewsContainer CreateViewsContainer() => new MvxViewsContainer();

        protected virtual void FillValueConverters(IMvxValueConverterRegistry registry) { }
    }

    public abstract class MvxSetup<TApplication> : MvxSetup where TApplication : class, IMvxApplication, new()
    {
        protected override IMvxApplication CreateApp() => Mvx.IoCProvider.IoCConstruct<TApplication>();
    }
}

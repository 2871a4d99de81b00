/*
 * Hunt version of the app: it adds a custom start that opens MainViewModel to the shared service
 * registration. After the base startup it resolves the startup service, if one is registered, and
 * runs its steps in a fixed order: initialize, start services, analytics, notifications, then the
 * badge update.
 */
using System.Threading.Tasks;
using Selrerix.Hunt.ViewModels.MainViewModels;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Selrerix.Hunt.Services;

namespace Selrerix.Hunt
{
    public class HuntApp : App
    {
        public override void Initialize()
        {
            base.Initialize();
            RegisterCustomAppStart<HuntAppStart>();
        }

        public override async Task Startup()
        {
            await base.Startup();
            // TryResolve gives false when no IStartupService is registered, and then every startup
            // step is skipped.
            if (Mvx.IoCProvider?.TryResolve(out IStartupService startupService) == true && startupService is not null)
            {
                await startupService.InitializeServices();
                startupService.StartServices();
                startupService.StartAnalytics();
                startupService.StartNotifications();
                startupService.UpdateAppBadge();
            }
        }
    }
    
    public class HuntAppStart : MvxAppStart
    {
        public HuntAppStart(IMvxApplication app, IMvxNavigationService navigationService) : base(app, navigationService)
        {
        }

        protected override async Task NavigateToFirstViewModel(object hint = null)
        {
            await NavigationService.Navigate<MainViewModel>();
        }
    }
}

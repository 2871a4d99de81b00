/*
 * Outfitter version of the app: it reuses the shared service registration and starts at
 * LoginViewModel instead of a main page. It does not override Startup, so no startup service runs
 * here.
 */
using System.Threading.Tasks;
using Selrerix.Hunt.ViewModels.LoginViewModels;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Selrerix.Hunt.Services;

namespace Selrerix.Hunt
{
    public class OutfitterApp : App
    {
        public override void Initialize()
        {
            base.Initialize();
            RegisterCustomAppStart<OutfitterAppStart>();
        }
    }
    
    public class OutfitterAppStart : MvxAppStart
    {
        public OutfitterAppStart(IMvxApplication app, IMvxNavigationService navigationService) : base(app, navigationService)
        {
        }

        protected override async Task NavigateToFirstViewModel(object hint = null)
        {
            await NavigationService.Navigate<LoginViewModel>();
        }
    }
}

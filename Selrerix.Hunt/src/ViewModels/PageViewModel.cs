/*
 * Base for page view models. It sends the base class's notification, error and progress hooks to
 * the user interaction service and publishes an opened or closed navigation event as the view is
 * created or destroyed. It also turns app lifetime changes into overridable hooks. Services are
 * resolved from the container on each property read. EnsureUserAuthenticated makes the login page
 * an awaitable step that finishes when that page closes.
 */
using System;
using System.Threading.Tasks;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.LoginViewModels;
using Selrerix.Mobile.ViewModels;
using MvvmCross;
using MvvmCross.Core;
using MvvmCross.ViewModels;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Navigation;
using MvvmCross.Navigation.EventArguments;
using Microsoft.Extensions.Logging;

namespace Selrerix.Hunt.ViewModels
{
    public abstract class PageViewModel : PageViewModelBase
    {
        public bool HideStandardProgress { get; set; } = false;

        /// <summary>
        /// Each property resolves from the container on every read; the null-conditional yields
        /// null only when no IoC provider exists.
        /// </summary>
        protected IUserInteractionService UserInteraction => Mvx.IoCProvider?.Resolve<IUserInteractionService>();
        protected IAuthenticationService AuthenticationService => Mvx.IoCProvider?.Resolve<IAuthenticationService>();
        protected IAccountService AccountService => Mvx.IoCProvider?.Resolve<IAccountService>();
        protected ICurrencyService CurrencyService => Mvx.IoCProvider?.Resolve<ICurrencyService>();
        protected IConfigurationService ConfigurationService => Mvx.IoCProvider?.Resolve<IConfigurationService>();
        protected IMvxMessenger Messenger => Mvx.IoCProvider?.Resolve<IMvxMessenger>();
        protected IMvxLifetime AppLifeTime => Mvx.IoCProvider?.Resolve<IMvxLifetime>();
        
        public override void ViewCreated()
        {
            base.ViewCreated();
            RiseNavigationEvent(NavigationEventType.Opened);
            // Subscribing here and unsubscribing in ViewDestroy must stay paired, or the lifetime
            // service keeps calling a destroyed page.
            AppLifeTime.LifetimeChanged += AppLifeTimeChanged;
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            RiseNavigationEvent(NavigationEventType.Closed);
            AppLifeTime.LifetimeChanged -= AppLifeTimeChanged;
        }

        protected override void ShowNotification(string message, bool autohide = true)
        {
            UserInteraction.ShowInfo(message);
        }
        
        protected override void ShowError(string error, bool autohide = false)
        {
            UserInteraction.ShowError(error);
        }

        protected override void ShowError(string[] errors, bool autohide = false)
        {
            UserInteraction.ShowError(errors);
        }

        protected override void NotifyAboutOfflineMode(bool showPermanent, string message = null)
        {
            UserInteraction.ShowError(message ?? "It seems like you have connectivity issues. Working offline.");
        }

        protected override void NotifyAboutServerConnectionIssue(string message = null)
        {
            UserInteraction.ShowError(message ?? "We experience some server connection problems. Please try again later.");
        }

        protected override void NotifyAboutNeededUpdate(bool showPermanent)
        {
            UserInteraction.ShowError("Please update to the latest version, your app is outdated.");
        }

        protected override void NotifyAboutServerMaintenance(string message = null)
        {
            UserInteraction.ShowError("Server is under maintenance, please try again later!");
        }
        
        /// <summary>
        /// The method returns at once while the reset runs on its own. The login page opens only
        /// when the reset reports true or forceShowLogin is set.
        /// </summary>
        protected override void ResetAuthentication(bool forceShowLogin = false)
        {
            AuthenticationService.ResetAuthentication().ContinueWith(async task =>
            {
                if (task.Result || forceShowLogin)
                {
                    // The continuation may run off the UI thread, so navigation is sent to the
                    // main thread.
                    await AsyncDispatcher.ExecuteOnMainThreadAsync(
                        () => NavigationService.Navigate<LoginViewModel>());
                }
            });
        }

        protected PageViewModel()
        {
            
        }

        /// <summary>
        /// The page closes first and the message is published afterwards, so subscribers receive it
        /// only after the close has finished.
        /// </summary>
        protected async virtual Task CloseWithEvent(MvxMessage message)
        {
            await NavigationService.Close(this);
            Messenger.Publish(message, false);
        }

        protected override void ShowProgress(string message)
        {
            UserInteraction.StartProgress(message, this.HideStandardProgress);
        }

        protected override void StopProgress()
        {
            UserInteraction.StopProgress();
        }
        
        /// <summary>
        /// Completion source for the pending login wait; each call that finds the user logged out
        /// replaces it.
        /// </summary>
        TaskCompletionSource<bool> _loginTcs;
        /// <summary>
        /// Returns true at once when already logged in. Otherwise it opens the login page and
        /// yields the login state read when that page closes: signing in and closing gives true,
        /// and closing without signing in gives false.
        /// </summary>
        protected async Task<bool> EnsureUserAuthenticated()
        {
            var loggedIn = AuthenticationService.IsLoggedIn;
            if (!loggedIn)
            {
                _loginTcs = new TaskCompletionSource<bool>();
                
                // The handler is stored before it is assigned so it can remove itself on the first
                // LoginViewModel close; closes of other pages leave it attached.
                EventHandler<IMvxNavigateEventArgs> lambda = null;
                lambda = (sender, e) =>
                {
                    if (e.ViewModel is LoginViewModel)
                    {
                        NavigationService.DidClose -= lambda;
                        _loginTcs?.TrySetResult(AuthenticationService.IsLoggedIn);
                    }                   
                };

                NavigationService.DidClose += lambda;
                
                await NavigationService.Navigate<LoginViewModel>();

                // Navigate finishes once the page is shown, so this await is what waits for the
                // login page to close.
                return await _loginTcs.Task;
            }

            return loggedIn;
        }

        protected virtual void AppActivated()
        {
            
        }

        protected virtual void AppDeactivated()
        {
           
        }
        
        private void RiseNavigationEvent(NavigationEventType type)
        {
            Messenger.Publish(new NavigationEvent(this, type, this));
            Logger.LogDebug($"ViewModel {type}");
        }

        /// <summary>
        /// Deactivated calls AppDeactivated, activation from memory or disk calls AppActivated, and
        /// any other lifetime event is ignored.
        /// </summary>
        private void AppLifeTimeChanged(object sender, MvxLifetimeEventArgs e)
        {
            if (e.LifetimeEvent == MvxLifetimeEvent.Deactivated)
            {
                AppDeactivated();
            }
            else if (e.LifetimeEvent == MvxLifetimeEvent.ActivatedFromMemory ||
                     e.LifetimeEvent == MvxLifetimeEvent.ActivatedFromDisk)
            {
                AppActivated();
            }
        }
    }
}

/*
 * Base for page view models that run commands and calls through one guard. The guard gives
 * optional progress display, optional before and after hooks, and a mapping from known exception
 * types to user feedback such as errors, offline or update notices, or an authentication reset.
 * The command factories and the Call helpers reach RunGuardedCommand, or RunCommand for the
 * non-guarded variants, while plain CreateCommand has no guard. The UI hooks are empty virtuals
 * that subclasses override. The generic subclass keeps the navigation parameter and saves it to,
 * and restores it from, the state bundle as JSON.
 */
using System;
using System.Threading.Tasks;
using Selrerix.Mobile.Exceptions;
using Selrerix.Mobile.Infrastructure;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Networking;

namespace Selrerix.Mobile.ViewModels
{
    public abstract class PageViewModelBase : MvxViewModel
    {
        protected readonly IMvxNavigationService NavigationService;
        protected readonly ILogger Logger;

        private const string LongOperationDefaultMessage = "Please wait...";

        private bool _isPresented;

        /// <summary>
        /// Dependencies come from the MvvmCross IoC container, so a page view model can only be
        /// created after that container is set up. The logger category is the runtime subclass
        /// name.
        /// </summary>
        protected PageViewModelBase()
        {
            NavigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
            Logger = Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(GetType().Name);
        }

        /// <summary>
        /// Unlike item view models, this is set on ViewAppeared rather than ViewAppearing, and only
        /// this class can change it.
        /// </summary>
        public bool IsPresented
        {
            get => _isPresented;
            private set => SetProperty(ref _isPresented, value);
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            IsPresented = true;
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            IsPresented = false;
        }

        /// <summary>
        /// Shows progress with the message while commandFunc runs and routes its failures through
        /// the guard. canExecute and allowConcurrentExecutions go straight to MvxAsyncCommand.
        /// </summary>
        public IMvxAsyncCommand CreateLongOperationCommand(string name, Func<Task> commandFunc, string message = LongOperationDefaultMessage, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
        {
            return new MvxAsyncCommand(() => RunGuardedCommand(_ => commandFunc(), 0, message, true), canExecute, allowConcurrentExecutions);
        }

        public IMvxAsyncCommand<TParam> CreateLongOperationCommand<TParam>(string name, Func<TParam, Task> commandFunc, string message = LongOperationDefaultMessage, Func<TParam, bool> canExecute = null, bool allowConcurrentExecutions = false)
        {
            return new MvxAsyncCommand<TParam>(param => RunGuardedCommand(commandFunc, param, message, true), canExecute, allowConcurrentExecutions);
        }

        /// <summary>
        /// Guarded like the long-operation commands but shows no progress. onBeforeExecute runs
        /// just before commandFunc, and onAfterExecute runs afterwards even when commandFunc
        /// failed.
        /// </summary>
        public IMvxAsyncCommand CreateAsyncCommand(string name, Func<Task> commandFunc, Func<bool> canExecute = null, bool allowConcurrentExecutions = false, Action onBeforeExecute = null, Action onAfterExecute = null)
        {
            return new MvxAsyncCommand(() => RunGuardedCommand(_ => commandFunc(), 0, null, false, onBeforeExecute, onAfterExecute), canExecute, allowConcurrentExecutions);
        }

        public IMvxAsyncCommand<TParam> CreateAsyncCommand<TParam>(string name, Func<TParam, Task> commandFunc, Func<TParam, bool> canExecute = null, bool allowConcurrentExecutions = false, Action onBeforeExecute = null, Action onAfterExecute = null)
        {
            return new MvxAsyncCommand<TParam>(param => RunGuardedCommand(commandFunc, param, null, false, onBeforeExecute, onAfterExecute), canExecute, allowConcurrentExecutions);
        }

        /// <summary>
        /// Synchronous commands bypass the guard, so any exception from commandFunc reaches the
        /// caller unhandled.
        /// </summary>
        public IMvxCommand CreateCommand(string name, Action commandFunc)
        {
            return new MvxCommand(commandFunc);
        }

        public IMvxCommand<TParam> CreateCommand<TParam>(string name, Action<TParam> commandFunc)
        {
            return new MvxCommand<TParam>(commandFunc);
        }

        // The same commands for the callers that give no name.
        public IMvxAsyncCommand CreateLongOperationCommand(Func<Task> commandFunc, string message = LongOperationDefaultMessage, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
            => CreateLongOperationCommand(null, commandFunc, message, canExecute, allowConcurrentExecutions);

        public IMvxAsyncCommand<TParam> CreateLongOperationCommand<TParam>(Func<TParam, Task> commandFunc, string message = LongOperationDefaultMessage, Func<TParam, bool> canExecute = null, bool allowConcurrentExecutions = false)
            => CreateLongOperationCommand(null, commandFunc, message, canExecute, allowConcurrentExecutions);

        public IMvxAsyncCommand CreateAsyncCommand(Func<Task> commandFunc, Func<bool> canExecute = null, bool allowConcurrentExecutions = false, Action onBeforeExecute = null, Action onAfterExecute = null)
            => CreateAsyncCommand(null, commandFunc, canExecute, allowConcurrentExecutions, onBeforeExecute, onAfterExecute);

        public IMvxAsyncCommand<TParam> CreateAsyncCommand<TParam>(Func<TParam, Task> commandFunc, Func<TParam, bool> canExecute = null, bool allowConcurrentExecutions = false, Action onBeforeExecute = null, Action onAfterExecute = null)
            => CreateAsyncCommand(null, commandFunc, canExecute, allowConcurrentExecutions, onBeforeExecute, onAfterExecute);

        public IMvxCommand CreateCommand(Action commandFunc) => CreateCommand(null, commandFunc);

        public IMvxCommand<TParam> CreateCommand<TParam>(Action<TParam> commandFunc) => CreateCommand(null, commandFunc);

        public Task ExceptionGuardedCall(Func<Task> func, string message = null, bool showProgress = false)
        {
            return RunGuardedCommand(_ => func(), 0, message, showProgress);
        }

        /// <summary>
        /// Like ExceptionGuardedCall, but exceptions propagate to the caller; progress, if shown,
        /// is still stopped.
        /// </summary>
        public Task NonGuardedCall(Func<Task> func, string message = null, bool showProgress = false)
        {
            return RunCommand(_ => func(), 0, message, showProgress);
        }

        public Task LongOperationGuardedCall(Func<Task> func, string message = LongOperationDefaultMessage)
        {
            return ExceptionGuardedCall(func, message, true);
        }

        public Task LongOperationCall(Func<Task> func, string message = LongOperationDefaultMessage)
        {
            return NonGuardedCall(func, message, true);
        }

        /// <summary>
        /// These UI hooks do nothing here, so a subclass overrides them to give the user feedback
        /// for the exceptions the guard handles.
        /// </summary>
        protected virtual void ShowNotification(string message, bool autohide = true)
        {
        }

        protected virtual void ShowError(string[] errors, bool autohide = false)
        {
        }

        protected virtual void ShowError(string error, bool autohide = false)
        {
        }

        protected virtual void NotifyAboutOfflineMode(bool showPermanent, string message = null)
        {

        }

        protected virtual void NotifyAboutServerConnectionIssue(string message = null)
        {

        }

        protected virtual void NotifyAboutServerMaintenance(string message = null)
        {

        }

        protected virtual void NotifyAboutNeededUpdate(bool showPermanent)
        {

        }

        protected virtual void ResetAuthentication(bool forceShowLogin = false)
        {
        }

        protected virtual void ShowProgress(string message)
        {
        }

        protected virtual void StopProgress()
        {
        }

        /// <summary>
        /// ShowProgress and onBeforeExecute sit inside the try, so an exception from either is
        /// handled the same way, and the finally block still stops progress and runs
        /// onAfterExecute.
        /// </summary>
        private async Task RunGuardedCommand<TParam>(Func<TParam, Task> commandFunc, TParam param, string message, bool showProgress, Action onBeforeExecute = null, Action onAfterExecute = null)
        {
            try
            {
                if (showProgress)
                    ShowProgress(message);

                onBeforeExecute?.Invoke();
                await commandFunc(param);
            }
            catch (AggregateException e)
            {
                // Each flattened inner exception goes through the mapping, and the handler returns
                // true for each one, so an AggregateException is not rethrown.
                e.Flatten().Handle(iex =>
                {
                    HandleGuardedCommandException(iex);
                    return true;
                });
            }
            catch (Exception e)
            {
                // Exceptions the mapping does not recognize are rethrown with their stack intact
                // once the finally block has run.
                var handled = HandleGuardedCommandException(e);
                if (!handled)
                    throw;
            }
            finally
            {
                if (showProgress)
                    StopProgress();

                onAfterExecute?.Invoke();
            }
        }

        private async Task RunCommand<TParam>(Func<TParam, Task> commandFunc, TParam param, string message, bool showProgress)
        {
            try
            {
                if (showProgress)
                    ShowProgress(message);

                await commandFunc(param);
            }
            finally
            {
                if (showProgress)
                    StopProgress();
            }
        }

        /// <summary>
        /// Maps an exception type to feedback and returns true when handled, while false tells
        /// RunGuardedCommand to rethrow. Cases are tested top to bottom, and the first match wins.
        /// </summary>
        private bool HandleGuardedCommandException(Exception exception)
        {
            switch (exception)
            {
                case DomainViolationException exDomain:
                    ShowError(exDomain.Errors);
                    return true;
                case UnauthorizedException _:
                    ResetAuthentication();
                    return true;
                // SocialAuthServiceBase wraps native sign-in failures in this type, so those
                // failures surface here through ShowError.
                case SocialAuthException exSocial:
                    ShowError(exSocial.Error);
                    return true;
                case IncompatibleUserRoleException _:
                    Logger.LogWarning(exception.Message);
                    return true;
                case RemoteServerUnavailable _:
                    ShowError(exception.Message);
                    return true;
                case RemoteServerException _:
                    ShowError(exception.Message);
                    return true;
                // A ConnectionException is split on current network state: with internet access it
                // counts as a server connection issue, and without it as offline mode.
                case ConnectionException _ when Connectivity.NetworkAccess == NetworkAccess.Internet:
                    NotifyAboutServerConnectionIssue();
                    return true;
                case ConnectionException _ when Connectivity.NetworkAccess != NetworkAccess.Internet:
                    NotifyAboutOfflineMode(false);
                    return true;
                case IncompatibleApiVersionException _:
                    NotifyAboutNeededUpdate(false);
                    return true;
                // TaskCanceledException derives from OperationCanceledException, so both end as a
                // trace log. A sign-in cancelled in SocialAuthServiceBase arrives as
                // OperationCanceledException and is only traced.
                case TaskCanceledException _:
                    Logger.LogTrace($"Command was cancelled");
                    return true;
                case OperationCanceledException _:
                    Logger.LogTrace($"Command was cancelled");
                    return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Adds a typed navigation parameter that survives state save and restore. Prepare stores it,
    /// and the bundle holds it as JSON under TParam's full type name.
    /// </summary>
    public abstract class PageViewModelBase<TParam> : PageViewModelBase, IMvxViewModel<TParam>
    {
        private TParam _parameter;

        public virtual void Prepare(TParam parameter)
        {
            _parameter = parameter;
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            if (_parameter != null)
                bundle.Data.Add(typeof(TParam).FullName, Newtonsoft.Json.JsonConvert.SerializeObject(_parameter));
        }

        /// <summary>
        /// On restore, the saved JSON is deserialized and passed to Prepare again, so an overridden
        /// Prepare also runs then. A null parameter is never saved, so in that case Prepare is not
        /// called again.
        /// </summary>
        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);
            if(state.Data.TryGetValue(typeof(TParam).FullName, out var paramValue))
            {
                var param = Newtonsoft.Json.JsonConvert.DeserializeObject<TParam>(paramValue);
                Prepare(param);
            }
        }
    }
}

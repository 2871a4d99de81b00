/*
 * Drives a developer page for inspecting biometric login: it reads the stored credentials, runs
 * the app's authentication check, and clears both the saved preference and the secure record.
 * CurrentState is rebuilt from the biometrics and settings services on Initialize and after each
 * reset, so it reflects their values only at those moments.
 */
using System.Threading.Tasks;
using Selrerix.Hunt.Services;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.DeveloperViewModels
{
    public class DeveloperBiometricsViewModel: PageViewModel
    {
        private readonly IBiometricsService _biometricsService;
        private readonly ISettingsService _settingsService;
        private string _currentState;

        public DeveloperBiometricsViewModel(IBiometricsService biometricsService, ISettingsService settingsService)
        {
            _biometricsService = biometricsService;
            _settingsService = settingsService;
            
            ShowCredentialsCommand = new MvxAsyncCommand(ShowCredentials);
            ShowLoginCommand = new MvxAsyncCommand(ShowLogin);
            ResetStateCommand = new MvxCommand(ResetState);
        }
        
        public string CurrentState
        {
            get => _currentState;
            private set => SetProperty(ref _currentState, value);
        }
        
        public override Task Initialize()
        {
            UpdateCurrentState();
            
            return base.Initialize();
        }
        
        public IMvxAsyncCommand ShowCredentialsCommand { get; }

        private async Task ShowCredentials()
        {
            try
            {
                // The tuple's first element says whether a record was found, and login and
                // password are shown only in that case.
                var (credentialsExists, login, password) = await _biometricsService.GetCredentials();

                if (credentialsExists)
                    UserInteraction.ShowInfo($"Email = {login}\nPassword = {password}");
                else
                    UserInteraction.ShowInfo("No credentials");
            }
            catch
            {
                // Any exception from reading the record ends here with one generic message that
                // carries no detail of the cause.
                UserInteraction.ShowError("Failed to get biometric data");
            }
        }
        
        public IMvxAsyncCommand ShowLoginCommand { get; }

        private async Task ShowLogin()
        {
            var loggedIn = await EnsureUserAuthenticated();
	        UserInteraction.ShowInfo($"Login successful = {loggedIn}");
        }
        
        public IMvxCommand ResetStateCommand { get; }

        private void ResetState()
        {
            // A null preference makes the state text show "Use=Unset", and removing the record
            // makes SecureRecordExists false on the refresh below.
            _settingsService.UseBiometricsAuth = null;
            _biometricsService.RemoveCredentials();
            UpdateCurrentState();
        }
        
        private void UpdateCurrentState()
        {
            // Builds four lines, for example "Available=True", then "Type=None" when no biometric
            // type is reported, "Use=Unset" when no preference is stored, and
            // "SecureRecordExists=False".
            CurrentState = $"Available={_biometricsService.Available}\n" +
                           $"Type={_biometricsService.BiometricType?.ToString() ?? "None"}\n" +
                           $"Use={_settingsService.UseBiometricsAuth?.ToString() ?? "Unset"}\n" +
                           $"SecureRecordExists={_biometricsService.CredentialsExists()}\n";
        }
    }
}

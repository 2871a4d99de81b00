/*
 * Builds the settings page as a flat list of rows: category headers, navigation rows, selection
 * rows and a biometric switch. Which rows appear depends on login state, user roles, password
 * state and which services are available. The list is rebuilt whole from GetFields on Initialize
 * and on login, logout and user-update messages. A biometric-setting message only resyncs the
 * switch row. Commands are created once and handed to the rows, and SelectField routes a row tap
 * to that row's own command. An email change resets authentication, deferred until the page next
 * appears if it isn't presented.
 */
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selrerix.EnumHelpers;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Infrastructure;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.LoginViewModels;
using Selrerix.Hunt.ViewModels.SharedViewModels;

namespace Selrerix.Hunt.ViewModels.SettingsViewModels
{
    public class SettingsViewModel : PageViewModel
    {
        private readonly ISettingsService _settingsService;
        private readonly ICurrencyService _currencyService;
        private readonly IAppThemeService _appThemeService;
        private readonly IBiometricsService _biometricsService;
        /// <summary>
        /// The MvvmCross messenger keeps only weak references to subscriptions, so these tokens
        /// must stay in fields for the handlers to remain subscribed.
        /// </summary>
        private readonly MvxSubscriptionToken _userLoginEventToken;
        private readonly MvxSubscriptionToken _userLogoutEventToken;
        private readonly MvxSubscriptionToken _userUpdatedEventToken;
        private readonly MvxSubscriptionToken _userEmailUpdatedEventToken;
        private readonly MvxSubscriptionToken _biometricLoginChangedEventToken;

        /// <summary>
        /// Set when an email-updated message arrives while the page is not presented, and consumed
        /// once in ViewAppeared.
        /// </summary>
        private bool _shouldResetAuthentication;
        private bool _userLoggedIn;
        private UserViewModel _user;

        public MvxObservableCollection<SettingsItemViewModel> SettingFields { get; } = new MvxObservableCollection<SettingsItemViewModel>();

        public SettingsViewModel(
            ISettingsService settingsService, 
            ICurrencyService currencyService, 
            IAppThemeService appThemeService, 
            IBiometricsService biometricsService)
        {
            _settingsService = settingsService;
            _currencyService = currencyService;
            _appThemeService = appThemeService;
            _biometricsService = biometricsService;

            LoginCommand = CreateAsyncCommand(Login);
            LogoutCommand = CreateAsyncCommand(Logout);
            EditProfileCommand = CreateAsyncCommand(EditProfile);
            SelectFieldCommand = CreateAsyncCommand<SettingsItemViewModel>(SelectField);
            ManageNotificationsCommand = CreateAsyncCommand(ManageNotifications);
            SelectCurrencyCommand = CreateAsyncCommand<SettingsItemSelectionViewModel>(SelectCurrency);
            SelectThemeCommand = CreateAsyncCommand<SettingsItemSelectionViewModel>(SelectTheme);
            ToggleBiometricCommand = CreateAsyncCommand<SettingsItemSwitchViewModel>(ToggleBiometric);
            ShowAboutAppCommand = CreateAsyncCommand(ShowAboutApp);
            ChangeEmailCommand = CreateAsyncCommand(ChangeEmail);
            ChangePasswordCommand = CreateAsyncCommand(ChangePassword);
            SetupPasswordCommand = CreateAsyncCommand(SetupPassword);
            ShowPrivacyCommand = CreateAsyncCommand(ShowPrivacy);

            // SubscribeOnMainThread runs the handlers on the UI thread, so they can replace the
            // bound SettingFields collection directly.
            _userLoginEventToken = Messenger.SubscribeOnMainThread<LoggedInEvent>(OnUserLoggedIn);
            _userLogoutEventToken = Messenger.SubscribeOnMainThread<LoggedOutEvent>(OnUserLoggedOut);
            _userUpdatedEventToken = Messenger.SubscribeOnMainThread<UserUpdatedEvent>(OnUserUpdated);
            _userEmailUpdatedEventToken = Messenger.SubscribeOnMainThread<UserEmailUpdatedEvent>(OnUserEmailUpdated);
            _biometricLoginChangedEventToken = Messenger.SubscribeOnMainThread<BiometricLoginChangedEvent>(OnBiometricLoginChanged);
        }

        public bool UserLoggedIn
        {
            get => _userLoggedIn;
            private set => SetProperty(ref _userLoggedIn, value);
        }

        public UserViewModel User
        {
            get => _user;
            private set => SetProperty(ref _user, value);
        }

        public override Task Initialize()
        {
            UpdateLoginState();
            UpdateUser();
            UpdateFields();

            return base.Initialize();
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            if (_shouldResetAuthentication)
            {
                // The flag is cleared before the reset, so each pending email change triggers only
                // one reset.
                _shouldResetAuthentication = false;
                ResetAuthentication();
            }
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            // When the view is not finishing, the subscriptions are kept, so the page still
            // follows events after its view is recreated.
            if (!viewFinishing)
                return;

            // Disposing the tokens ends the subscriptions; without this, a finished page would
            // keep rebuilding its fields on later events.
            _userLoginEventToken?.Dispose();
            _userLogoutEventToken?.Dispose();
            _userUpdatedEventToken?.Dispose();
            _userEmailUpdatedEventToken?.Dispose();
            _biometricLoginChangedEventToken?.Dispose();
        }

        public IMvxAsyncCommand LoginCommand { get; private set; }

        private async Task Login()
        {
            await EnsureUserAuthenticated();
        }

        public IMvxAsyncCommand LogoutCommand { get; private set; }

        private async Task Logout()
        {
            var logout = await UserInteraction.ShowContinue("Confirm", "Are you sure you want to log out?", "Log out", "Cancel");

            // Only a confirmed dialog logs out; cancelling leaves everything unchanged.
            if (logout)
            {
                UserInteraction.StartProgress("Logging out...");

                try
                {
                    // The rows are not refreshed here; that happens in OnUserLoggedOut when a
                    // LoggedOutEvent arrives.
                    await AuthenticationService.Logout();
                }
                finally
                {
                    // The progress indicator is stopped even when Logout throws, and the exception
                    // still propagates to the command.
                    UserInteraction.StopProgress();
                }
            }
        }

        public IMvxAsyncCommand EditProfileCommand { get; private set; }

        private async Task EditProfile()
        {
            await NavigationService.Navigate<EditProfileViewModel>();
        }

        public IMvxAsyncCommand ManageNotificationsCommand { get; private set; }

        private async Task ManageNotifications()
        {
            await NavigationService.Navigate<NotificationsViewModel>();
        }

        public IMvxAsyncCommand<SettingsItemSelectionViewModel> SelectCurrencyCommand { get; private set; }

        private async Task SelectCurrency(SettingsItemSelectionViewModel item)
        {
            // The picker shows the ISO 4217 alpha-3 code of every Currency value, with the row's
            // current currency as the preselected entry.
            var selectionList = Enum<Currency>.GetValues().Select(x => x.GetIso4217Alpha3Code()).ToArray();
            var selectedItem = ((Currency)item.SelectedItem).GetIso4217Alpha3Code();
            var newCurrency = await UserInteraction.SelectItemFromSmallList(selectionList, selectedItem, "Select currency");

            // A null result leaves both the row and the stored setting unchanged.
            if (newCurrency != null)
            {
                // Value is read without a check because the code came from the list built from
                // Currency values. The row is updated first so the displayed title changes, then
                // the settings service gets the new currency.
                var currency = newCurrency.ParseCurrencyIso4217Alpha3Code().Value;
                item.SelectedItem = currency;
                _settingsService.SelectedCurrency = currency;
            }
        }

        public IMvxAsyncCommand<SettingsItemSelectionViewModel> SelectThemeCommand { get; private set; }

        private async Task SelectTheme(SettingsItemSelectionViewModel item)
        {
            // The list uses the nullable theme type, so the picker's result can be null when no
            // theme is chosen; this is checked below.
            var selectionList = Enum<ApplicationThemeType?>.GetValues().ToArray();
            var selectedTheme = (ApplicationThemeType)item.SelectedItem;
            var newTheme = await UserInteraction.SelectItemFromSmallList(selectionList, selectedTheme, "Select application theme");

            if (newTheme != null)
            {
                item.SelectedItem = newTheme.Value;
                _appThemeService.UpdateAppTheme(newTheme.Value);
            }
        }

        public IMvxAsyncCommand<SettingsItemSwitchViewModel> ToggleBiometricCommand { get; private set; }

        /// <summary>
        /// item.Enabled is the switch's new position. Turning it on does nothing if the setting is
        /// already true, enables it directly if stored credentials exist, and otherwise asks the
        /// user to log in first. Turning it off clears only a true setting, so a pending null stays
        /// null.
        /// </summary>
        private async Task ToggleBiometric(SettingsItemSwitchViewModel item)
        {
            if (item.Enabled)
            {
                if (_settingsService.UseBiometricsAuth == true)
                {
                    return;
                }

                if (_biometricsService.CredentialsExists())
                {
                    _settingsService.UseBiometricsAuth = true;
                }
                else
                {
                    var login = await UserInteraction.ShowContinue("Log in", $"You have to pass log in with your email and password to enable {_biometricsService.BiometricName}", "Continue", "Cancel", false);

                    if (login)
                    {
                        // Null marks the enable step as pending until login. GetFields shows the
                        // switch on only for true, and UpdateBiometricField maps null to off.
                        _settingsService.UseBiometricsAuth = null;
                        await NavigationService.Navigate<LoginViewModel>();
                    }
                    else
                    {
                        _settingsService.UseBiometricsAuth = false;
                        // On cancel the switch is pushed back off, so the UI matches the false
                        // setting.
                        item.Enabled = false;
                    }
                }
            }
            else
            {
                if (_settingsService.UseBiometricsAuth == true)
                {
                    _settingsService.UseBiometricsAuth = false;
                }
            }
        }

        public IMvxAsyncCommand ShowAboutAppCommand { get; private set; }

        private async Task ShowAboutApp()
        {
            await NavigationService.Navigate<AboutAppViewModel>();
        }

        public IMvxAsyncCommand ChangeEmailCommand { get; private set; }

        private async Task ChangeEmail()
        {
            await NavigationService.Navigate<ChangeEmailViewModel>();
        }

        public IMvxAsyncCommand ChangePasswordCommand { get; private set; }

        private async Task ChangePassword()
        {
            await NavigationService.Navigate<ChangePasswordViewModel>();
        }

        public IMvxAsyncCommand SetupPasswordCommand { get; private set; }

        private async Task SetupPassword()
        {
            await NavigationService.Navigate<SetupPasswordViewModel>();
        }

        public IMvxAsyncCommand ShowPrivacyCommand { get; private set; }

        private async Task ShowPrivacy()
        {
            await NavigationService.Navigate<PrivacyViewModel>();
        }

        public IMvxAsyncCommand<SettingsItemViewModel> SelectFieldCommand { get; private set; }

        private async Task SelectField(SettingsItemViewModel item)
        {
            // Category and switch rows fall through both checks, so tapping them does nothing
            // here. A selection row passes itself so its command can update that same row.
            if (item is SettingsItemNavigationViewModel navigationItem)
                await navigationItem.NavigationCommand.ExecuteAsync();

            if (item is SettingsItemSelectionViewModel selectionItem)
                await selectionItem.SelectionCommand.ExecuteAsync(selectionItem);
        }

        private void UpdateLoginState()
        {
            UserLoggedIn = AuthenticationService.IsLoggedIn;
        }

        private void UpdateUser()
        {
            // With no current user, an empty UserViewModel is used so bindings always see a
            // non-null User.
            User = AccountService.CurrentUser != null ? new UserViewModel(AccountService.CurrentUser) : new UserViewModel();
        }

        private void UpdateFields()
        {
            // GetFields is a lazy iterator, so every condition is read from the current state at
            // the moment SwitchTo enumerates it.
            SettingFields.SwitchTo(GetFields());
        }

        /// <summary>
        /// Rows appear in a fixed order under the General and Account headers. For example, a
        /// logged-in user without a password, without the outfitter role and with biometrics and
        /// theming unavailable gets: General, Currency, About the app, Account, Change email, Setup
        /// password, Privacy.
        /// </summary>
        private IEnumerable<SettingsItemViewModel> GetFields()
        {
            yield return new SettingsItemCategoryViewModel("General");

            if (AuthenticationService.IsLoggedIn && AccountService.CurrentUserRoles.ContainsOutfitterRole())
                yield return new SettingsItemNavigationViewModel("Manage notifications", ManageNotificationsCommand);

            if (AuthenticationService.IsLoggedIn && _biometricsService.Available)
                yield return new SettingsItemSwitchViewModel(_biometricsService.BiometricName, _settingsService.UseBiometricsAuth == true, ToggleBiometricCommand);

            yield return new SettingsItemSelectionViewModel("Currency", _currencyService.CurrentCurrency, GetCurrencyTitle, SelectCurrencyCommand);

            if (_appThemeService.Available)
                yield return new SettingsItemSelectionViewModel("Theme", _appThemeService.CurrentTheme, GetThemeTitle, SelectThemeCommand);

            yield return new SettingsItemNavigationViewModel("About the app", ShowAboutAppCommand);

            yield return new SettingsItemCategoryViewModel("Account");

            if (AuthenticationService.IsLoggedIn)
                yield return new SettingsItemNavigationViewModel("Change email", ChangeEmailCommand);

            // Comparing with true here, and with false below, means a null CurrentUser shows
            // neither password row.
            if (AuthenticationService.IsLoggedIn && AccountService.CurrentUser?.HasPassword == true)
                yield return new SettingsItemNavigationViewModel("Change password", ChangePasswordCommand);

            if (AuthenticationService.IsLoggedIn && AccountService.CurrentUser?.HasPassword == false)
                yield return new SettingsItemNavigationViewModel("Setup password", true, SetupPasswordCommand);

            yield return new SettingsItemNavigationViewModel("Privacy", ShowPrivacyCommand);
        }

        private void UpdateBiometricField()
        {
            // The switch row is found by its title, the same BiometricName used when it was
            // created. If that row is absent, because the user is logged out or biometrics are
            // unavailable, nothing changes.
            var biometricField = SettingFields.OfType<SettingsItemSwitchViewModel>().FirstOrDefault(x => x.Title == _biometricsService.BiometricName);

            if (biometricField != null)
                biometricField.Enabled = _settingsService.UseBiometricsAuth.GetValueOrDefault();
        }

        private string GetCurrencyTitle(object currency)
        {
            // Assumes the row's SelectedItem holds a Currency, as set in GetFields and
            // SelectCurrency.
            return ((Currency)currency).GetIso4217Alpha3Code();
        }

        private string GetThemeTitle(object theme)
        {
            return theme.ToString();
        }

        private void OnUserLoggedIn(LoggedInEvent e)
        {
            UpdateLoginState();
            UpdateUser();
            UpdateFields();
        }
        private void OnUserLoggedOut(LoggedOutEvent e)
        {
            UpdateLoginState();
            UpdateUser();
            UpdateFields();
        }

        /// <summary>
        /// A user update leaves login state alone but can change HasPassword, so the user and the
        /// rows are rebuilt.
        /// </summary>
        private void OnUserUpdated(UserUpdatedEvent e)
        {
            UpdateUser();
            UpdateFields();
        }

        private void OnUserEmailUpdated(UserEmailUpdatedEvent e)
        {
            // The reset runs at once when the page is presented; otherwise the flag defers it to
            // ViewAppeared.
            if (IsPresented)
                ResetAuthentication();
            else
                _shouldResetAuthentication = true;
        }

        private void OnBiometricLoginChanged(BiometricLoginChangedEvent e)
        {
            UpdateBiometricField();
        }
    }
}

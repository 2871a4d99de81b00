/*
 * Drives the login screen: password login, an email login that sends only the user name and
 * continues to a PIN code page, social logins, and biometric login, all through
 * AuthenticationService. The constructor wires the commands and subscribes on the main thread to
 * two messenger events. LoggingInEvent copies the event's credentials into the bound fields, and
 * LoggedInEvent closes the page. Biometric login starts by itself each time the view appears, if
 * the setting is enabled. The subscriptions are disposed only when the view is finishing.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.ResetPasswordViewModels;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Hunt.ViewModels.SignupViewModels;
using Selrerix.Mobile.Infrastructure;
using Selrerix.ExternalTypeExtensions;

namespace Selrerix.Hunt.ViewModels.LoginViewModels;

public class LoginViewModel : PageViewModel
{
    private readonly ISettingsService _settingsService;

    private readonly MvxSubscriptionToken _loggingInToken;
    private readonly MvxSubscriptionToken _loggedInToken;

    private string? _userName;
    private string? _password;
    private bool _showPassword;
    private string? _loginTitle;
    private bool _emailLogin;

    #region --- Constructor ---

    public LoginViewModel(
        IConfigurationService configurationService,
        ISettingsService settingsService,
        IMvxMessenger messenger)
    {
        _settingsService = settingsService;

        // Commands that authenticate are built as long-operation commands with a progress message,
        // while navigation and mode switching use plain or async commands.
        LoginCommand = CreateLongOperationCommand(nameof(LoginCommand), Login, "Logging in...");
        SwitchEmailLoginCommand = CreateCommand(nameof(SwitchEmailLoginCommand), SwitchEmailLogin);
        FacebookLoginCommand = CreateLongOperationCommand(nameof(FacebookLoginCommand), FacebookLogin, "Logging in...");
        GoogleLoginCommand = CreateLongOperationCommand(nameof(GoogleLoginCommand), GoogleLogin, "Logging in...");
        AppleLoginCommand = CreateLongOperationCommand(nameof(AppleLoginCommand), AppleLogin, "Logging in...");
        BiometricsLoginCommand = CreateLongOperationCommand(nameof(BiometricsLoginCommand), BiometricsLogin, "Logging in...");
        ForgotPasswordCommand = CreateAsyncCommand(nameof(ForgotPasswordCommand), ForgotPassword);
        SignupCommand = CreateAsyncCommand(nameof(SignupCommand), Signup);
        CloseCommand = CreateAsyncCommand(nameof(CloseCommand), Close);

        // The tokens are kept in fields so the subscriptions stay active until ViewDestroy
        // disposes them.
        _loggingInToken = messenger.SubscribeOnMainThread<LoggingInEvent>(OnLoggingIn);
        _loggedInToken = messenger.SubscribeOnMainThread<LoggedInEvent>(OnLoggedIn);

        // In the local environment the user name and password fields start prefilled, so a login
        // can run without typing.
        if (configurationService.CurrentEnvironment == AppEnvironment.Local)
        {
            UserName = "developer@hunting-app.example";
            Password = "<debug-password>";
        }
    }

    #endregion

    #region --- Public Properties ---

    public string? UserName
    {
        get => _userName;
        set => SetProperty(ref _userName, value);
    }
        
    public string? Password
    {
        get => _password;
        set => SetProperty(ref _password, value);
    }

    public bool ShowPassword
    {
        get => _showPassword;
        set => SetProperty(ref _showPassword, value);
    }

    public string? LoginTitle
    {
        get => _loginTitle;
        private set => SetProperty(ref _loginTitle, value);
    }

    public bool EmailLogin
    {
        get => _emailLogin;
        // The title is recomputed only when the value actually changes, because SetProperty
        // returns false when given the current value.
        private set
        {
            if (SetProperty(ref _emailLogin, value))
                UpdateLoginTitle();
        }
    }


    #endregion

    #region --- Overrides ---

    public override Task Initialize()
    {
        // Sets the initial title here because the EmailLogin setter never runs for the default
        // false value.
        UpdateLoginTitle();
        return base.Initialize();
    }

    public override void ViewAppeared()
    {
        base.ViewAppeared();

        // A missing setting counts as false. Since this runs on every appearance, coming back to
        // this page starts the biometric login again.
        if (_settingsService.UseBiometricsAuth.GetValueOrDefault())
            BiometricsLoginCommand.Execute();
    }

    public override void ViewDestroy(bool viewFinishing = true)
    {
        base.ViewDestroy(viewFinishing);
        // When the view is destroyed without finishing, the subscriptions are kept so events still
        // reach this view model.
        if (!viewFinishing)
            return;

        _loggingInToken?.Dispose();
        _loggedInToken?.Dispose();
    }

    #endregion

    #region --- Commands ---

    public IMvxCommand LoginCommand { get; private set; }
    private async Task Login()
    {
        // With email mode off, the user name and password are sent together. In email mode only
        // the user name is sent, and the PIN code page finishes the login.
        if (!_emailLogin)
        {
            await AuthenticationService.Login(_userName!, _password!);
        }
        else
        {
            await AuthenticationService.SecretLogin(_userName!);

            // The request carries the user name, so the PIN page confirms the same account that
            // SecretLogin was called for.
            var request = new PincodeViewRequest(PincodeViewType.ConfirmLogin, _userName);
            await NavigationService.Navigate<PincodeViewModel, PincodeViewRequest>(request);
        }
    }

    public IMvxCommand SwitchEmailLoginCommand { get; private set; }
    private void SwitchEmailLogin()
    {
        // Going through the property setter, not the field, is what refreshes LoginTitle.
        EmailLogin = !_emailLogin;
    }

    public IMvxCommand FacebookLoginCommand { get; private set; }
    private async Task FacebookLogin()
    {
        await AuthenticationService.SocialLogin(SocialPlatform.Facebook);
    }

    public IMvxCommand GoogleLoginCommand { get; private set; }
    private async Task GoogleLogin()
    {
        await AuthenticationService.SocialLogin(SocialPlatform.Google);
    }

    public IMvxCommand AppleLoginCommand { get; private set; }
    private async Task AppleLogin()
    {
        await AuthenticationService.SocialLogin(SocialPlatform.Apple);
    }

    public IMvxCommand BiometricsLoginCommand { get; private set; }
    private async Task BiometricsLogin()
    {
        await AuthenticationService.BiometricsLogin();
    }

    public IMvxCommand ForgotPasswordCommand { get; private set; }
    private async Task ForgotPassword()
    {
        await NavigationService.Navigate<EmailViewModel>();
    }

    public IMvxCommand SignupCommand { get; private set; }
    private async Task Signup()
    {
        await NavigationService.Navigate<SelectRoleViewModel>();
    }

    public IMvxAsyncCommand CloseCommand { get; private set; }
    // ReSharper disable once MemberCanBePrivate.Global
    private async Task Close()
    {
        await NavigationService.Close(this);
    }

    #endregion

    #region --- Private Voids ---

    private void UpdateLoginTitle()
    {
        // For example, switching to email mode changes the title from "Log in" to "Log in with
        // email".
        LoginTitle = _emailLogin ? "Log in with email" : "Log in";
    }

    private void OnLoggingIn(LoggingInEvent e)
    {
        // Set credentials
        if (_userName.IsEmpty() || !_userName!.Equals(e.Email))
            UserName = e.Email;

        if (_password.IsEmpty() || !_password!.Equals(e.Password))
            Password = e.Password;
    }

    /// <summary>
    /// This is async void because the messenger callback returns nothing. Any LoggedInEvent closes
    /// this page, whichever login path raised it.
    /// </summary>
    private async void OnLoggedIn(LoggedInEvent e)
    {
        await Close();
    }

    #endregion
}

/*
 * Backs a privacy settings page. It lists two navigation rows, for terms and for the privacy
 * policy, whose commands open the URL service's links in the system browser, and it offers account
 * deletion. The login flag is read in Initialize and read again on each login or logout message,
 * through subscriptions taken in the constructor and released when the view finishes. The
 * constructor creates the commands before Initialize runs, so the rows built there never capture a
 * null command.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Services;
using Microsoft.Maui.ApplicationModel;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.SettingsViewModels;

public class PrivacyViewModel : PageViewModel
{
    private readonly IAccountService _accountService;
    private readonly IUrlService _urlService;
    /// <summary>
    /// Kept so ViewDestroy can dispose them and end the login and logout subscriptions.
    /// </summary>
    private readonly MvxSubscriptionToken _userLoginEventToken;
    private readonly MvxSubscriptionToken _userLogoutEventToken;
    private bool _userLoggedIn;
    public PrivacyViewModel(IAccountService accountService, IUrlService urlService)
    {
        _accountService = accountService;
        _urlService = urlService;
        SelectFieldCommand = CreateAsyncCommand<SettingsItemViewModel>(nameof(SelectFieldCommand), SelectField);
        OpenTermsCommand = CreateAsyncCommand(nameof(OpenTermsCommand), OpenTerms);
        OpenPrivacyPolicyCommand = CreateAsyncCommand(nameof(OpenPrivacyPolicyCommand), OpenPrivacyPolicy);
        DeleteAccountCommand = CreateAsyncCommand(nameof(DeleteAccountCommand), DeleteAccount);
        _userLoginEventToken = Messenger.SubscribeOnMainThread<LoggedInEvent>(OnUserLoggedIn);
        _userLogoutEventToken = Messenger.SubscribeOnMainThread<LoggedOutEvent>(OnUserLoggedOut);
    }

    public MvxObservableCollection<SettingsItemViewModel> SettingFields { get; } = new();

    public bool UserLoggedIn
    {
        get => _userLoggedIn;
        private set => SetProperty(ref _userLoggedIn, value);
    }

    public override Task Initialize()
    {
        UpdateLoginState();
        UpdateFields();
        return base.Initialize();
    }

    public override void ViewDestroy(bool viewFinishing = true)
    {
        base.ViewDestroy(viewFinishing);
        // A destroy that is not finishing leaves both subscriptions active, so the login flag
        // keeps updating.
        if (!viewFinishing)
            return;
        _userLoginEventToken?.Dispose();
        _userLogoutEventToken?.Dispose();
    }

    public IMvxAsyncCommand<SettingsItemViewModel> SelectFieldCommand { get; private set; }
    /// <summary>
    /// Every item passed must be a SettingsItemNavigationViewModel, or the cast throws
    /// InvalidCastException; for the rows from GetFields this runs the open-terms or
    /// open-privacy-policy command.
    /// </summary>
    private async Task SelectField(SettingsItemViewModel item) => await ((SettingsItemNavigationViewModel)item).NavigationCommand.ExecuteAsync();

    public IMvxAsyncCommand OpenTermsCommand { get; private set; }
    private async Task OpenTerms() => await Browser.OpenAsync(_urlService.TermsAndConditionsUrl);

    public IMvxAsyncCommand OpenPrivacyPolicyCommand { get; private set; }
    private async Task OpenPrivacyPolicy() => await Browser.OpenAsync(_urlService.PrivacyPolicyUrl);

    public IMvxAsyncCommand DeleteAccountCommand { get; private set; }

    private async Task DeleteAccount()
    {
        var (shouldContinue, email) = await UserInteraction.ShowContinueWithField(
            title: "WARNING!",
            message: "Deleting your account can not be undone. All personal information will be lost. " +
                  "To proceed with the deletion process please enter your account email below.",
            positiveTitle: "Delete",
            negativeTitle: "Cancel",
            placeholder: "Email");

        // Cancel returns before any progress indicator or service call.
        if (!shouldContinue) return;

        UserInteraction.StartProgress("Deleting account...", false);

        try
        {
            await _accountService.DeleteAccount(email);
        }
        finally
        {
            // This sits in finally so a failed deletion still hides the progress indicator; the
            // exception then propagates and the success message below is skipped.
            UserInteraction.StopProgress();
        }

        UserInteraction.ShowInfo("Your account has been succesfully deleted.");
    }

    private void UpdateLoginState()
    {
        // When a message triggers this, it runs on the main thread, so bound views get the change
        // notification from the UI thread.
        UserLoggedIn = AuthenticationService.IsLoggedIn;
    }

    private void UpdateFields()
    {
        // SwitchTo replaces the whole contents, so calling this again doesn't duplicate rows.
        SettingFields.SwitchTo(GetFields());
    }

    private IEnumerable<SettingsItemViewModel> GetFields()
    {
        yield return new SettingsItemNavigationViewModel("Terms and conditions", OpenTermsCommand);
        yield return new SettingsItemNavigationViewModel("Privacy policy", OpenPrivacyPolicyCommand);
    }

    private void OnUserLoggedIn(LoggedInEvent e)
    {
        UpdateLoginState();
    }

    private void OnUserLoggedOut(LoggedOutEvent e)
    {
        UpdateLoginState();
    }
}

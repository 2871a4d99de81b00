/*
 * Lets the user replace their account email. The screen shows the current address and checks the
 * typed one with a regex validator given to the input model. On continue it asks the account
 * service to start the change, then opens the pincode page to confirm it. The current address
 * appears only after Initialize has run.
 */
using System.Threading.Tasks;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Mobile.Infrastructure;
using MvvmCross.Commands;
using Selrerix.Hunt.Models;
using System.Text.RegularExpressions;

namespace Selrerix.Hunt.ViewModels.SettingsViewModels;

public class ChangeEmailViewModel : PageViewModel
{
    private readonly IAccountService _accountService;
    private string _currentEmail;

    public ChangeEmailViewModel(IAccountService accountService)
    {
        _accountService = accountService;

        // ValidateEmail is handed to the input model as its check, and Continue reads the result
        // through NewEmail.Valid.
        NewEmail = new InputViewModel(ValidateEmail);

        ContinueCommand = CreateLongOperationCommand(nameof(ContinueCommand), Continue);
    }

    public string CurrentEmail
    {
        get => _currentEmail;
        private set => SetProperty(ref _currentEmail, value);
    }

    public InputViewModel NewEmail { get; private set; }

    public override Task Initialize()
    {
        UpdateCurrentEmail();

        return base.Initialize();
    }

    public IMvxAsyncCommand ContinueCommand { get; private set; }
    private async Task Continue()
    {
        // Checked again here because the input may never have been validated if the user did not
        // edit it.
        if (NewEmail.Text.IsEmpty() || NewEmail.Valid == false)
        {
            UserInteraction.ShowError("Please check your new email address");
            return;
        }

        var newEmail = NewEmail.Text;

        // The change request is sent before navigating, so the pincode page confirms an email
        // change already started on the server.
        await _accountService.InitChangeEmail(newEmail);

        var request = new PincodeViewRequest(PincodeViewType.ConfirmChangeEmail, newEmail);
        await NavigationService.Navigate<PincodeViewModel, PincodeViewRequest>(request, PresentationHelper.ChildPresentaion);
    }

    private void UpdateCurrentEmail()
    {
        // This is null when there is no current user, because the null-conditional stops at a
        // missing CurrentUser.
        CurrentEmail = AccountService.CurrentUser?.Email;
    }

    private bool ValidateEmail(string text)
    {
        var strRegex = new Regex(@"^([\w\.\-\+]+)@([\w\-]+)((\.(\w){2,})+)$");

        return !text.IsEmpty() && strRegex.IsMatch(text);
    }
}

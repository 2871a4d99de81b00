/*
 * Collects the current, new and confirmed password through three input view models. It blocks
 * submission unless all three report valid, then asks the account service to change the password
 * and navigates to the change-password success screen.
 */
using System.Threading.Tasks;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using MvvmCross.Commands;

namespace Selrerix.Hunt.ViewModels.SettingsViewModels;

public class ChangePasswordViewModel : PageViewModel
{
    private readonly IAccountService _accountService;

    public ChangePasswordViewModel(IAccountService accountService)
    {
        _accountService = accountService;

        CurrentPassword = new InputViewModel(ValidateEmpty){Hint = "Current password"};
        NewPassword = new InputViewModel(ValidateEmpty){Hint = "New password"};
        // Confirmation uses ValidatePassword, which compares against NewPassword's current text,
        // so NewPassword must be created before this field.
        ConfirmNewPassword = new InputViewModel(ValidatePassword){Hint = "Confirm new password"};

        ChangePasswordCommand = CreateLongOperationCommand(nameof(ChangePasswordCommand), ChangePassword);
    }

    public InputViewModel CurrentPassword { get; private set; }

    public InputViewModel NewPassword { get; private set; }
    
    public InputViewModel ConfirmNewPassword { get; private set; }

    public IMvxAsyncCommand ChangePasswordCommand { get; private set; }

    private async Task ChangePassword()
    {
        // Comparing with true means any value other than true, not only false, stops the request
        // and shows the error.
        var incorrectField = CurrentPassword.Valid != true
            || NewPassword.Valid != true
            || ConfirmNewPassword.Valid != true;

        if (incorrectField)
        {
            UserInteraction.ShowError("Please make sure that all fields are filled in correctly and try again");
            return;
        }

        await _accountService.ChangePassword(CurrentPassword.Text, NewPassword.Text);

        var request = new SuccessViewRequest(SuccessViewType.ChangePassword);
        await NavigationService.Navigate<SuccessViewModel, SuccessViewRequest>(request);
    }

    private bool ValidateEmpty(string text)
    {
        return !text.IsEmpty();
    }

    private bool ValidatePassword(string text)
    {
        // The confirmation is valid only when it exactly matches the new password text, e.g. "abc"
        // against "abc".
        return NewPassword.Text == text;
    }
}

/*
 * Final step of a password reset. It takes the email and token passed in through Prepare, checks
 * the new password and its confirmation, and sends the reset. On success it opens the success
 * page.
 */
using MvvmCross.Commands;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.ViewModels.SharedViewModels;

namespace Selrerix.Hunt.ViewModels.ResetPasswordViewModels;

public class PasswordViewModel : PageViewModel<PasswordViewRequest>
{
    public PasswordViewModel()
    {
        NewPassword = new InputViewModel(ValidateEmpty)
        {
            Hint = Localization.Localization.ProfilePassword
        };
        ConfirmNewPassword = new InputViewModel(ValidatePassword)
        {
            Hint = Localization.Localization.ProfilePasswordConfirmation
        };
        ResetPasswordCommand = CreateLongOperationCommand(ResetPassword);
    }

    public InputViewModel NewPassword { get; private set; }

    public InputViewModel ConfirmNewPassword { get; private set; }

    internal string Email { get; private set; }

    internal string Token { get; private set; }

    public override void Prepare(PasswordViewRequest parameter)
    {
        base.Prepare(parameter);
        // Email and Token come only from the navigation request; ResetPassword sends them back
        // unchanged.
        Email = parameter.Email;
        Token = parameter.Token;
    }

    public IMvxCommand ResetPasswordCommand { get; private set; }

    private async Task ResetPassword()
    {
        // Valid is compared with true so that a null result, such as a field that was never
        // validated, counts as invalid, just like a failed check.
        var incorrectField = NewPassword.Valid != true || ConfirmNewPassword.Valid != true;
        if (incorrectField)
        {
            UserInteraction.ShowError(Localization.Localization.AllFieldsShouldBeFilled);
            return;
        }
        
        await AccountService.ResetPassword(Email, Token, NewPassword.Text);
        var request = new SuccessViewRequest(SuccessViewType.ResetPassword);
        await NavigationService.Navigate<SuccessViewModel, SuccessViewRequest>(request);
    }

    /// <summary>
    /// The first field only has to be non-empty.
    /// </summary>
    private bool ValidateEmpty(string text) => !text.IsEmpty();

    /// <summary>
    /// The confirmation is valid only when it exactly matches the current new-password text. It is
    /// checked against whatever NewPassword holds when the confirmation is validated.
    /// </summary>
    private bool ValidatePassword(string text) => NewPassword.Text == text;
}

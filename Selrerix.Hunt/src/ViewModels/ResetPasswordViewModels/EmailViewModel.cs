/*
 * First step of a password reset: it sends a reset request for the entered email address, then
 * opens the pincode page in reset-confirmation mode for that same address.
 */
using MvvmCross.Commands;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.ViewModels.SharedViewModels;

namespace Selrerix.Hunt.ViewModels.ResetPasswordViewModels;

public class EmailViewModel : PageViewModel
{
    private string _email;

    public EmailViewModel()
    {
        SendCommand = CreateLongOperationCommand(Send);
    }

    public string Email
    {
        get => _email;
        set => SetProperty(ref _email, value);
    }

    public IMvxCommand SendCommand { get; private set; }

    private async Task Send()
    {
        // The request is awaited before navigating, so a failing call stops the flow on this page.
        await AccountService.InitResetPassword(_email);
        var request = new PincodeViewRequest(PincodeViewType.ConfirmResetPassword, _email);
        await NavigationService.Navigate<PincodeViewModel, PincodeViewRequest>(request);
    }
}

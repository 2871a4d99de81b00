/*
 * Sets a first password for the account. The view binds NewPassword, and ContinueCommand, created
 * as a long operation with a "Please wait..." message, sends it to the account service. It then
 * opens the success page of type ChangePassword.
 */
using MvvmCross.Commands;
using System.Threading.Tasks;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.SharedViewModels;

namespace Selrerix.Hunt.ViewModels.SettingsViewModels
{
    public class SetupPasswordViewModel : PageViewModel
    {
        private readonly IAccountService _accountService;

        private string _newPassword;

        public SetupPasswordViewModel(IAccountService accountService)
        {
            _accountService = accountService;

            ContinueCommand = CreateLongOperationCommand(Continue, "Please wait...");
        }

        public string NewPassword
        {
            get => _newPassword;
            set => SetProperty(ref _newPassword, value);
        }

        public IMvxAsyncCommand ContinueCommand { get; private set; }

        private async Task Continue()
        {
            // The bound value is passed on as is. If SetupPassword throws, the success page is
            // never shown.
            await _accountService.SetupPassword(_newPassword);

            // The ChangePassword success type is used for setting up a password too.
            var request = new SuccessViewRequest(SuccessViewType.ChangePassword);
            await NavigationService.Navigate<SuccessViewModel, SuccessViewRequest>(request);
        }
    }
}

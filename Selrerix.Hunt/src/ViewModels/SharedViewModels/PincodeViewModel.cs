/*
 * Drives the pin code screen that confirms an email for login, hunter registration, password reset
 * or email change. Prepare records the flow type, email and registration info from the request and
 * sets the heading text, and those values later steer both commands. Typing a six-character pin
 * runs ConfirmCommand automatically. That command calls the matching account or authentication
 * service and navigates to the next screen, while ResendCommand repeats the request that sent the
 * original pin. A domain violation during confirmation clears the entered pin and rethrows.
 */
using Selrerix.Hunt.Models;
using MvvmCross.Commands;
using System.Threading.Tasks;
using Selrerix.Mobile.Exceptions;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    public class PincodeViewModel : PageViewModel<PincodeViewRequest>
    {
        private string _title;
        private string _description;
        private string _pincode;
        private int _pincodeLength = 6;

        public PincodeViewModel()
        {
            ResendCommand = CreateLongOperationCommand(nameof(ResendCommand), Resend, "Please wait...");
            ConfirmCommand = CreateLongOperationCommand(nameof(ConfirmCommand), Confirm, "Please wait...");
        }

        public string Title
        {
            get => _title;
            private set => SetProperty(ref _title, value);
        }

        public string Description
        {
            get => _description;
            private set => SetProperty(ref _description, value);
        }

        public string Pincode
        {
            get => _pincode;
            // Confirmation fires from the setter itself, so binding the entry field is enough to
            // submit. A null or shorter value only stores the text, so clearing the pin to an
            // empty string, as the error path does, never triggers confirmation again.
            set
            {
                SetProperty(ref _pincode, value);
                var canConfirm = _pincode != null && _pincode.Length == 6;
                if (canConfirm)
                    ConfirmCommand.Execute();
            }
        }

        public int PincodeLength
        {
            get => _pincodeLength;
            private set => SetProperty(ref _pincodeLength, value);
        }

        internal PincodeViewType Type { get; private set; }
        internal string Email { get; private set; }
        internal HunterRegistrationInfo HunterRegistrationInfo { get; private set; }

        public override void Prepare(PincodeViewRequest parameter)
        {
            base.Prepare(parameter);

            Type = parameter.Type;
            Email = parameter.Email;
            HunterRegistrationInfo = parameter.HunterRegistrationInfo;

            // Writes the backing fields rather than the properties, so no change notification is
            // raised here. Every listed type gets the same text, and any other type leaves Title
            // and Description null.
            switch (parameter.Type)
            {
                case PincodeViewType.ConfirmLogin:
                case PincodeViewType.ConfirmHunterRegistration:
                case PincodeViewType.ConfirmResetPassword:
                case PincodeViewType.ConfirmChangeEmail:
                    _title = "Please confirm your email";
                    _description = "In order to proceed with your TorroTix account you have to confirm your email address. Please check your mailbox for the confirmation email and enter your pin code";
                    break;
            }
        }

        public IMvxCommand ResendCommand { get; private set; }
        /// <summary>
        /// Each flow is resent by repeating its starting call; for example, the hunter registration
        /// flow registers the stored HunterRegistrationInfo again. A type outside the four does
        /// nothing.
        /// </summary>
        private async Task Resend()
        {
            if (Type == PincodeViewType.ConfirmLogin)
                await AuthenticationService.SecretLogin(Email);
            else if (Type == PincodeViewType.ConfirmHunterRegistration)
                await AccountService.RegisterHunter(HunterRegistrationInfo);
            else if (Type == PincodeViewType.ConfirmResetPassword)
                await AccountService.InitResetPassword(Email);
            else if (Type == PincodeViewType.ConfirmChangeEmail)
                await AccountService.InitChangeEmail(Email);
        }

        public IMvxCommand ConfirmCommand { get; private set; }
        private async Task Confirm()
        {
            try
            {
                if (Type == PincodeViewType.ConfirmLogin)
                {
                    await AuthenticationService.Login(Email, null, _pincode);
                }
                else if (Type == PincodeViewType.ConfirmHunterRegistration)
                {
                    // For email-based registration the pin logs the user in directly. Otherwise
                    // the email is confirmed first, and then the success screen is shown with the
                    // hunter's first name.
                    if (HunterRegistrationInfo.EmailRegistration)
                    {
                        await AuthenticationService.Login(Email, null, _pincode);
                    }
                    else
                    {
                        await AccountService.ConfirmEmail(Email, _pincode);
                        var request = new SuccessViewRequest(SuccessViewType.HunterRegistration, HunterRegistrationInfo.FirstName);
                        await NavigationService.Navigate<SuccessViewModel, SuccessViewRequest>(request);
                    }
                }
                else if (Type == PincodeViewType.ConfirmResetPassword)
                {
                    // The token returned for the pin is passed to the password screen together
                    // with the email.
                    var token = await AccountService.ConfirmResetPassword(Email, _pincode);
                    var request = new PasswordViewRequest(Email, token);
                    await NavigationService.Navigate<ResetPasswordViewModels.PasswordViewModel, PasswordViewRequest>(request);
                }
                else if (Type == PincodeViewType.ConfirmChangeEmail)
                {
                    await AccountService.ConfirmChangeEmail(Email, _pincode);
                    var request = new SuccessViewRequest(SuccessViewType.ChangeEmail);
                    await NavigationService.Navigate<SuccessViewModel, SuccessViewRequest>(request);
                }
            }
            catch (DomainViolationException)
            {
                Pincode = string.Empty;
                throw;
            }
        }
    }
}

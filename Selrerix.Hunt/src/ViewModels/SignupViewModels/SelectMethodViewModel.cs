/*
 * Offers a hunter the ways to sign up. The two social logins run as long operations with a
 * progress message. The email and password options open the registration form with hunter requests
 * that differ only in the EmailRegistration flag.
 */
using MvvmCross.Commands;
using Selrerix.Mobile.Infrastructure;
using Selrerix.Hunt.Models;

namespace Selrerix.Hunt.ViewModels.SignupViewModels
{
	public class SelectMethodViewModel : PageViewModel
	{
        public SelectMethodViewModel()
        {
            SignupGoogleCommand = CreateLongOperationCommand(SignupGoogle, "Signing up...");
            SignupFacebookCommand = CreateLongOperationCommand(SignupFacebook, "Signing up...");
            SignupEmailCommand = CreateAsyncCommand(SignupEmail);
            SignupPasswordCommand = CreateAsyncCommand(SignupPassword);
        }

        public IMvxCommand SignupGoogleCommand { get; private set; }
        private async Task SignupGoogle()
        {
            // Sign-up goes through the social login call. The command only awaits it and does not
            // navigate.
            await AuthenticationService.SocialLogin(SocialPlatform.Google);
        }

        public IMvxCommand SignupFacebookCommand { get; private set; }
        private async Task SignupFacebook()
        {
            await AuthenticationService.SocialLogin(SocialPlatform.Facebook);
        }

        public IMvxCommand SignupEmailCommand { get; private set; }
        private async Task SignupEmail()
        {
            // EmailRegistration true makes the registration form skip both password fields. The
            // role is fixed to hunter; outfitters reach the form from the role screen.
            var request = new RegistrationViewRequest { Role = UserRole.Hunter, EmailRegistration = true };
            await NavigationService.Navigate<RegistrationViewModel, RegistrationViewRequest>(request);
        }
        
        public IMvxCommand SignupPasswordCommand { get; private set; }
        private async Task SignupPassword()
        {
            var request = new RegistrationViewRequest { Role = UserRole.Hunter, EmailRegistration = false };
            await NavigationService.Navigate<RegistrationViewModel, RegistrationViewRequest>(request);
        }
    }
}

/*
 * First sign-up screen. Choosing hunter opens the choice of sign-up method, choosing outfitter
 * goes straight to the registration form, and close removes this page.
 */
using MvvmCross.Commands;
using Selrerix.Hunt.Models;

namespace Selrerix.Hunt.ViewModels.SignupViewModels
{
	public class SelectRoleViewModel : PageViewModel
    {
        public SelectRoleViewModel()
        {
            HunterCommand = CreateAsyncCommand(SelectHunter);
            OutfitterCommand = CreateAsyncCommand(SelectOutfitter);
            CloseCommand = CreateAsyncCommand(Close);
        }

        public IMvxCommand HunterCommand { get; private set; }
        private async Task SelectHunter()
        {
            await NavigationService.Navigate<SelectMethodViewModel>();
        }

        public IMvxCommand OutfitterCommand { get; private set; }
        private async Task SelectOutfitter()
        {
            // Only the role is set. EmailRegistration keeps its default, and the form's flags
            // ignore it for outfitters.
            var request = new RegistrationViewRequest { Role = UserRole.Outfitter };
            await NavigationService.Navigate<RegistrationViewModel, RegistrationViewRequest>(request);
        }

        public IMvxCommand CloseCommand { get; private set; }
        private async Task Close()
        {
            await NavigationService.Close(this);
        }
    }
}

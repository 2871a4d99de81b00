/*
 * Page whose one command, built in the constructor under its property name, asks the user
 * interaction service to open the store page.
 */
using MvvmCross.Commands;

namespace Selrerix.Hunt.ViewModels.UpdateAppViewModels
{
    public class UpdateAppViewModel : PageViewModel
    {
        public UpdateAppViewModel()
        {
            ShowAppStorePageCommand = CreateCommand(nameof(ShowAppStorePageCommand), ShowAppStorePage);
        }

        public IMvxCommand ShowAppStorePageCommand { get; private set; }

        void ShowAppStorePage()
        {
            UserInteraction.OpenStorePage();
        }
    }
}

/*
 * Empty page view model with a parameterless constructor that adds nothing to PageViewModel.
 */
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.MainViewModels;
using Selrerix.Mobile.ViewModels;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.MainViewModels.Outfitter
{
    public class MainViewModel : PageViewModel
    {
        public MainViewModel()
        {
        }
    }
}

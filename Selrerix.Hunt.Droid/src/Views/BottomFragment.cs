/*
 * Bottom-sheet fragment base that only restricts BindableBottomFragment to page view models.
 */
using Selrerix.Mobile.Droid.Views;
using Selrerix.Mobile.ViewModels;

namespace Selrerix.Hunt.Droid.Views
{
    public abstract class BottomFragment<TViewModel> : BindableBottomFragment<TViewModel>
        where TViewModel : PageViewModelBase
    {
    }
}

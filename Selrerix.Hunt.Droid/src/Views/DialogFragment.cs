/*
 * Dialog fragment base that only restricts BindableDialogFragment to page view models.
 */
using Selrerix.Mobile.Droid.Views;
using Selrerix.Mobile.ViewModels;

namespace Selrerix.Hunt.Droid.Views
{
    public abstract class DialogFragment<TViewModel> : BindableDialogFragment<TViewModel>
        where TViewModel : PageViewModelBase
    {
    }
}

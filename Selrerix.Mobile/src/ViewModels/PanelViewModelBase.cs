/*
 * Holds an IsPresented flag with change notification that the owner sets, since nothing here
 * changes it.
 */
using MvvmCross.ViewModels;

namespace Selrerix.Mobile.ViewModels
{
    public abstract class PanelViewModelBase: MvxViewModel
    {
        private bool _isPresented;

        public bool IsPresented
        {
            get => _isPresented;
            set => SetProperty(ref _isPresented, value);
        }
    }
}

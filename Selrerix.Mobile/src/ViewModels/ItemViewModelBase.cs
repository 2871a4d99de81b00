/*
 * Tracks whether an item view is on screen. IsPresented becomes true as the view starts appearing
 * and false once it has disappeared, and callers may also set it directly.
 */
using MvvmCross.ViewModels;

namespace Selrerix.Mobile.ViewModels
{
    public abstract class ItemViewModelBase : MvxViewModel 
    { 
        private bool _isPresented;

        public bool IsPresented
        {
            get => _isPresented;
            set => SetProperty(ref _isPresented, value);
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            IsPresented = true;
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            IsPresented = false;
        }
    }
}

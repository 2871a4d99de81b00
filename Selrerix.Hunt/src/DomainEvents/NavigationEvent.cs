/*
 * Messenger message carrying a NavigationEventType together with the IMvxViewModel it concerns, so
 * subscribers learn both the kind of navigation and the view model involved.
 */
using Selrerix.Hunt.Models;

using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.DomainEvents
{
    public class NavigationEvent : MvxMessage
    {
        public NavigationEvent(object sender, NavigationEventType navigationType, IMvxViewModel viewModel) 
            : base(sender) 
        {
            NavigationType = navigationType;
            ViewModel = viewModel;
        }

        public NavigationEventType NavigationType { get; }
        public IMvxViewModel ViewModel { get; }
    }
}

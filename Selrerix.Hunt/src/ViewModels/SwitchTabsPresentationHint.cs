/*
 * Presentation hint carrying a params array of tab view model types, with a null base bundle.
 */
using System;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels
{
    public class SwitchTabsPresentationHint : MvxPresentationHint
    {
        public SwitchTabsPresentationHint(params Type[] tabViewModelTypes) : base((MvxBundle)null)
        {
            TabViewModelTypes = tabViewModelTypes;
        }
        
        public Type[] TabViewModelTypes { get; }
    }
}

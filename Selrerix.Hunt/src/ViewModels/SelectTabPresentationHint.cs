/*
 * Presentation hint that carries the view model type of the tab to select, with a null bundle.
 */
using System;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels
{
    public class SelectTabPresentationHint : MvxPresentationHint
    {
        public SelectTabPresentationHint(Type tabViewModelType) : base((MvxBundle)null)
        {
            TabViewModelType = tabViewModelType;
        }
        
        public Type TabViewModelType { get; }
    }
}

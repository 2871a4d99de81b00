/*
 * App-level base for item view models; adds nothing to ItemViewModelBase.
 */
using Selrerix.Mobile.ViewModels;
using JetBrains.Annotations;

namespace Selrerix.Hunt.ViewModels
{
    public class ItemViewModel : ItemViewModelBase
    {
    }
}

/*
 * Messenger message for one filter group. It carries the SearchFilterGroupType and the selected
 * items as an IList of object, so subscribers must cast each item to use it; the list reference is
 * stored as passed.
 */
using System.Collections.Generic;

using Selrerix.Hunt.Models;

using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class SearchFilterGroupChangedEvent : MvxMessage
    {
        public SearchFilterGroupChangedEvent(object sender, SearchFilterGroupType groupType, IList<object> selectedItems) 
            : base(sender)
        {
            GroupType = groupType;
            SelectedItems = selectedItems;
        }

        public SearchFilterGroupType GroupType { get; }
        public IList<object> SelectedItems { get; }
    }
}

/*
 * Messenger message carrying the changed HuntSearchFilter, stored as given in a get-only property.
 */
using Selrerix.Hunt.Api.Models.Hunts;

using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class SearchFilterChangedEvent : MvxMessage
    {
        public SearchFilterChangedEvent(object sender, HuntSearchFilter filter) 
            : base(sender)
        {
            Filter = filter;
        }

        public HuntSearchFilter Filter { get; }
    }
}

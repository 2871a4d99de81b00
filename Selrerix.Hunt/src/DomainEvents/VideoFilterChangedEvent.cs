/*
 * Messenger message carrying the changed VideoSearchFilter in a get-only property.
 */
using Selrerix.Hunt.Models;

using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class VideoFilterChangedEvent : MvxMessage
    {
        public VideoFilterChangedEvent(object sender, VideoSearchFilter filter) 
            : base(sender)
        {
            Filter = filter;
        }

        public VideoSearchFilter Filter { get; }
    }
}

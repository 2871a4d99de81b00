/*
 * Message for the MvvmCross messenger that carries its sender and an AppBadgesInfo value, readable
 * through Badges once built.
 */
using Selrerix.Hunt.Models;

using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class AppBadgesChangedEvent : MvxMessage
    {
        public AppBadgesChangedEvent(object sender, AppBadgesInfo badges)
            : base(sender)
        {
            Badges = badges;
        }

        public AppBadgesInfo Badges { get; }
    }
}

/*
 * Reload message for chats; both constructors forward to DataReloadEvent, which derives IsError
 * from the flag and the error given.
 */
using System;

using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class ChatsReloadEvent : DataReloadEvent
    {
        public ChatsReloadEvent(object sender, bool reloading) : base(sender, reloading) { }

        public ChatsReloadEvent(object sender, bool reloading, Exception error) : base(sender, reloading, error) { }
    }
}

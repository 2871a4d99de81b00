/*
 * Base for reload messages: IsReloading says whether a reload is under way, and an exception may
 * be attached. IsError needs both a finished reload and an error, so (false, ex) gives true but
 * (true, ex) gives false.
 */
using System;

using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public abstract class DataReloadEvent : MvxMessage
    {
        public DataReloadEvent(object sender, bool reloading) 
            : base(sender)
        {
            IsReloading = reloading;
        }

        public DataReloadEvent(object sender, bool reloading, Exception error) 
            : this(sender, reloading)
        {
            ReloadingError = error;
        }

        public bool IsReloading { get; }
        public Exception ReloadingError { get; }
        public bool IsError => !IsReloading && ReloadingError != null;
    }
}

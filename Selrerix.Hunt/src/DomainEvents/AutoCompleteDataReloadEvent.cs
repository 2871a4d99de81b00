/*
 * Reload message for autocomplete data; both constructors pass straight to DataReloadEvent, so
 * IsReloading, ReloadingError and IsError behave exactly as there.
 */
using System;

using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class AutoCompleteDataReloadEvent : DataReloadEvent
    {
        public AutoCompleteDataReloadEvent(object sender, bool reloading) 
            : base(sender, reloading)
        {
        }

        public AutoCompleteDataReloadEvent(object sender, bool reloading, Exception error) 
            : base(sender, reloading, error)
        {
        }
    }
}

/*
 * Reload message for vouchers; both constructors forward to DataReloadEvent, so the error rules
 * there apply unchanged.
 */
using System;

using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class VouchersReloadEvent : DataReloadEvent
    {
        public VouchersReloadEvent(object sender, bool reloading) 
            : base(sender, reloading)
        {
        }

        public VouchersReloadEvent(object sender, bool reloading, Exception error) 
            : base(sender, reloading, error)
        {
        }
    }
}

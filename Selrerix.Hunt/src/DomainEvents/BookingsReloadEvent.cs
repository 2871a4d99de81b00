/*
 * Reload message for bookings that adds nothing to DataReloadEvent; its two constructors differ
 * only in whether an error is passed.
 */
using System;

using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class BookingsReloadEvent : DataReloadEvent
    {
        public BookingsReloadEvent(object sender, bool reloading) 
            : base(sender, reloading)
        {
        }

        public BookingsReloadEvent(object sender, bool reloading, Exception error) 
            : base(sender, reloading, error)
        {
        }
    }
}

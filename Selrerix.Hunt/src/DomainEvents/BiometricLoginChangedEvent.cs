/*
 * Messenger message reporting the new biometric login setting as a read-only Enabled flag.
 */
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class BiometricLoginChangedEvent : MvxMessage
    {
        public BiometricLoginChangedEvent(object sender, bool enabled)
            : base(sender)
        {
            this.Enabled = enabled;
        }

        public bool Enabled { get; }
    }
}

/*
 * Payload-free messenger message signalling that voucher data changed.
 */
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class VouchersDataUpdatedEvent : MvxMessage
    {
        public VouchersDataUpdatedEvent(object sender) : base(sender)
        {
        }
    }
}

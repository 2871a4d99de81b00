/*
 * Messenger message carrying only the transaction id of a completed payment.
 */
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class StipePaymentCompletedEvent : MvxMessage
    {
        public StipePaymentCompletedEvent(object sender, string transactionId) : 
            base(sender)
        {
            TransactionId = transactionId;
        }

        public string TransactionId { get; }
    }
}

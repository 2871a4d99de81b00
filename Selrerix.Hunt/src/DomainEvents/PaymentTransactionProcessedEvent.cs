/*
 * Messenger message pairing a transaction id with a TransactionState from Selrerix.Finance, both
 * fixed at construction.
 */
using Selrerix.Finance;

using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class PaymentTransactionProcessedEvent : MvxMessage
    {
        public PaymentTransactionProcessedEvent(object sender, string transactionId, TransactionState state) : 
            base(sender)
        {
            TransactionId = transactionId;
            State = state;
        }

        public string TransactionId { get; }
        public TransactionState State { get; }
    }
}

/*
 * Messenger message pairing a booking id with a transaction id; both are plain strings stored
 * exactly as given, null included.
 */
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class BookingTransactionCompletedEvent : MvxMessage
    {
        public BookingTransactionCompletedEvent(object sender, string bookingId, string transactionId) : 
            base(sender)
        {
            BookingId = bookingId;
            TransactionId = transactionId;
        }

        public string BookingId { get; }
        public string TransactionId { get; }
    }
}

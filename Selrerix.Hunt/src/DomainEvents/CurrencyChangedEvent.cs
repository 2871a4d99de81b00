/*
 * Messenger message carrying the newly selected Currency value in a read-only property.
 */
using MvvmCross.Plugin.Messenger;

namespace Selrerix.Hunt.DomainEvents
{
    public class CurrencyChangedEvent : MvxMessage
    {
        public CurrencyChangedEvent(object sender, Currency currency) 
            : base(sender)
        {
            Currency = currency;
        }

        public Currency Currency { get; }
    }
}

/*
 * Holds a payment's currency, amount and optional date for display; the setters are private, so
 * the values fixed by the constructor never change afterwards, and a null date is kept as null.
 */
using MvvmCross.ViewModels;
using System;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    public class PaymentInfoViewModel : MvxViewModel
    {
        private string _currency;
        private decimal _amount;
        private DateTime? _date;

        public PaymentInfoViewModel(string currency, decimal amount, DateTime? date)
        {
            Currency = currency;
            Amount = amount;
            Date = date;
        }

        public string Currency
        {
            get => _currency;
            private set => SetProperty(ref _currency, value);
        }

        public decimal Amount
        {
            get => _amount;
            private set => SetProperty(ref _amount, value);
        }

        public DateTime? Date
        {
            get => _date;
            private set => SetProperty(ref _date, value);
        }
    }
}

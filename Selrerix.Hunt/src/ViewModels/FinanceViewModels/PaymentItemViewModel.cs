/*
 * Shows one unpaid booking as a selectable row with the hunt name, the customer's full name, the
 * estimated payment amount and a debt category worked out from the payment date. Every selection
 * change goes through one private setter, which calls the supplied callback only when the value
 * actually changes, so the owner hears about each real change once.
 */
using System;
using Selrerix.Hunt.Dto.Outfitters;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Humanizer;

namespace Selrerix.Hunt.ViewModels.FinanceViewModels
{
    public class PaymentItemViewModel: ItemViewModel
    {
        private readonly Action<bool> _selectedStateChanged;
        private string _hunt;
        private string _hunter;
        private PriceViewModel _amount;
        private DebtType _debtType;
        private string _debtTypeTitle;
        private bool _selected;
        
        public PaymentItemViewModel(OutstandingBalanceDto.UnpaidBookingDto unpaidBooking,
            int minCriticalOverdueInMonths, Action<bool> selectedStateChanged)
        {
            Hunt = unpaidBooking.Booking.HuntName;
            // First and last name are joined with a single space.
            Hunter = $"{unpaidBooking.Booking.CustomerFirstName} {unpaidBooking.Booking.CustomerLastName}";
            Amount = new PriceViewModel(unpaidBooking.Payment.Currency, unpaidBooking.Payment.EstAmount);
            DebtType = GetDebtType(minCriticalOverdueInMonths, unpaidBooking);
            // Reads the field set just above, so DebtType must be assigned first.
            DebtTypeTitle = _debtType.Humanize();
            
            UnpaidBooking = unpaidBooking;
            _selectedStateChanged = selectedStateChanged;
        }

        public string Hunt
        {
            get => _hunt;
            private set => SetProperty(ref _hunt, value);
        }
        
        public string Hunter
        {
            get => _hunter;
            private set => SetProperty(ref _hunter, value);
        }

        public PriceViewModel Amount
        {
            get => _amount;
            private set => SetProperty(ref _amount, value);
        }
        
        public DebtType DebtType
        {
            get => _debtType;
            private set => SetProperty(ref _debtType, value);
        }
        
        public string DebtTypeTitle
        {
            get => _debtTypeTitle;
            private set => SetProperty(ref _debtTypeTitle, value);
        }

        public bool Selected
        {
            get => _selected;
            private set
            {
                // SetProperty returns false when the value is unchanged, so calling
                // SetSelected(true) twice invokes the callback only once.
                if (SetProperty(ref _selected, value))
                    _selectedStateChanged?.Invoke(value);
            }
        }

        internal OutstandingBalanceDto.UnpaidBookingDto UnpaidBooking { get; }

        internal void ToggleSelected()
        {
            Selected = !_selected;
        }

        internal void SetSelected(bool selected)
        {
            Selected = selected;
        }
        
        private DebtType GetDebtType(int minCriticalOverdueInMonths, OutstandingBalanceDto.UnpaidBookingDto unpaidBooking)
        {
            // Dates are compared without their time against today's local date, so a payment due
            // today or later counts as ToBePaid however many months overdue the booking reports.
            if (unpaidBooking.Payment.EstDate.Date >= DateTime.Now.Date)
                return DebtType.ToBePaid;
            
            // Past-due payments are split by months overdue; with a minimum of 3, a booking 3 or
            // more months overdue is Critical and one 2 months overdue is Debt.
            if (unpaidBooking.OverdueInMonths >= minCriticalOverdueInMonths)
                return DebtType.Critical;
            
            return DebtType.Debt;
        }
    }
}

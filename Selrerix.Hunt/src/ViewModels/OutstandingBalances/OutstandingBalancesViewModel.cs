/*
 * Loads the outfitter's outstanding balance from the outfitters service and turns it into one flat
 * list of item view models. The list holds summary totals first, then an optional combine-payments
 * entry, then one row for each debt the outfitter owes and each debt owed to the outfitter. The
 * list is built on Initialize and rebuilt whenever a PaymentTransactionProcessedEvent arrives on
 * the main thread, so a processed payment refreshes the page. Row commands open booking details,
 * open payment options for a single payment, or open the combine-payments page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selrerix;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Commands.Outfitters.Outfitter;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Dto.Outfitters;
using Selrerix.Hunt.Domain.Transactions;
using Selrerix.Hunt.Infrastructure;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.BookingsOutfitterViewModels;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Mobile.Extensions;
using Humanizer;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.OutstandingBalances
{
    public class OutstandingBalancesViewModel : PageViewModel
    {
        private GetOutstandingBalanceResponse _outstandingBalance;
        
        /// <summary>
        /// Kept so the messenger subscription stays alive for the life of the view model and can be
        /// disposed once the view finishes.
        /// </summary>
        private readonly MvxSubscriptionToken _paymentTransactionProcessedEventToken;

        private readonly IOutfittersService _outfittersService;

        /// <summary>
        /// Becomes true only after a response has been turned into items, so it stays false if the
        /// fetch throws before that point.
        /// </summary>
        private bool _outstandingBalanceVisible;
        private bool _outstandingBalanceEmpty;

        public MvxObservableCollection<ItemViewModel> OutstandingBalanceItems { get; } = new MvxObservableCollection<ItemViewModel>();
        
        public OutstandingBalancesViewModel(
            IOutfittersService outfittersService
        )
        {
            _outfittersService = outfittersService;

            // The handler runs on the main thread because it replaces the bound collection and
            // raises property changes.
            _paymentTransactionProcessedEventToken = Messenger.SubscribeOnMainThread<PaymentTransactionProcessedEvent>(OnPaymentTransactionProcessed);
            
            ShowBookingDetailsCommand = CreateAsyncCommand<DebtItemViewModel>("ShowBookingDetailsCommand", ShowBookingDetails);
            PayDebtCommand = CreateAsyncCommand<DebtItemViewModel>("PayDebtCommand", PayDebt);
            CombinePaymentsCommand = CreateAsyncCommand("CombinePaymentsCommand", CombinePayments);
        }

        public bool OutstandingBalanceVisible
        {
            get => _outstandingBalanceVisible;
            private set => SetProperty(ref _outstandingBalanceVisible, value);
        }
        
        public bool OutstandingBalanceEmpty
        {
            get => _outstandingBalanceEmpty;
            private set => SetProperty(ref _outstandingBalanceEmpty, value);
        }

        public override Task Initialize()
        {
            // Initialize hands back the base task; the balance load goes through the exception
            // guard around UpdateOutstandingBalance.
            ExceptionGuardedCall(UpdateOutstandingBalance);
            return base.Initialize();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            // The subscription is disposed only when the view is really finishing; a view
            // destroyed without finishing keeps receiving payment refreshes.
            if (viewFinishing)
                _paymentTransactionProcessedEventToken?.Dispose();
        }

        private async Task UpdateOutstandingBalance()
        {
            _outstandingBalance = await _outfittersService.GetOutfitterOutstandingBalance(null);
            UpdateOutstandingBalance(_outstandingBalance);
        }
        
        private void UpdateOutstandingBalance(GetOutstandingBalanceResponse outstandingBalance)
        {
            // The order of the adds below is the display order: totals, the combine entry,
            // outfitter debt rows, then rows for debts owed to the outfitter.
            var items = new List<ItemViewModel>();

            // Humanizer's ToQuantity pluralises the unit, so a threshold of 3 gives "Debts that
            // exceed 3 months" and a threshold of 1 gives "1 month".
            if (!outstandingBalance.CriticalOutfitterDebts.IsEmpty())
                items.Add(new TotalDebtItemViewModel("Critical overdue",
                    $"Debts that exceed {"month".ToQuantity(outstandingBalance.MinCriticalOverdueInMonths)}", true,
                    outstandingBalance.CriticalOutfitterDebts));

            // The general total is skipped when EqualToDebts reports it equal to the critical
            // totals, so the same figures are not shown twice.
            if (!outstandingBalance.OutfitterDebts.IsEmpty() &&
                !outstandingBalance.CriticalOutfitterDebts.EqualToDebts(outstandingBalance.OutfitterDebts))
                items.Add(new TotalDebtItemViewModel("Your debt", "Debts that exceed 1 month", false,
                    outstandingBalance.OutfitterDebts));

            if (!outstandingBalance.TotalOutstandingCommissions.IsEmpty())
                items.Add(new TotalDebtItemViewModel("Total outstanding commission",
                    "Debts and current commission payments", false,
                    outstandingBalance.TotalOutstandingCommissions));

            if (!outstandingBalance.SelrerixDebts.IsEmpty())
                items.Add(new TotalDebtItemViewModel("TorroTix owes you", "Total sum", false,
                    outstandingBalance.SelrerixDebts));

            // The combine entry needs at least two outfitter debts; a null list compares as not
            // greater than 1, so no entry is added.
            if (outstandingBalance.OutfitterDebtsList?.Count > 1)
                items.Add(new CombineItemViewModel(CombinePaymentsCommand));

            // Outfitter rows pass false and the rows below pass true; both kinds get the same
            // critical threshold in months and the same shared commands.
            var outfitterDebtItems = outstandingBalance.OutfitterDebtsList?.Select(x => new DebtItemViewModel(x,
                false, outstandingBalance.MinCriticalOverdueInMonths, ShowBookingDetailsCommand, PayDebtCommand));
            if (!outfitterDebtItems.IsEmpty())
                items.AddRange(outfitterDebtItems);

            var selrerixDebtItems = outstandingBalance.SelrerixDebtsList?.Select(x => new DebtItemViewModel(x,
                true, outstandingBalance.MinCriticalOverdueInMonths, ShowBookingDetailsCommand, PayDebtCommand));
            if (!selrerixDebtItems.IsEmpty())
                items.AddRange(selrerixDebtItems);

            // ReplaceWith swaps the whole contents in one update, so bound lists refresh once
            // rather than once per item.
            OutstandingBalanceItems.ReplaceWith(items);
            OutstandingBalanceVisible = true;
            // A response with no totals and null lists yields zero items, so the empty state shows
            // only after a completed load.
            OutstandingBalanceEmpty = items.IsEmpty();
        }
        
        public IMvxAsyncCommand<DebtItemViewModel> ShowBookingDetailsCommand { get; private set; }
        
        private async Task ShowBookingDetails(DebtItemViewModel item)
        {
            var request = new OutfitterBookingDetailsViewRequest {BookingId = item.UnpaidBooking.Booking.PublicId};
            await NavigationService.Navigate<OutfitterBookingDetailsViewModel, OutfitterBookingDetailsViewRequest>(request);
        }
        
        public IMvxAsyncCommand<DebtItemViewModel> PayDebtCommand { get; private set; }
        
        private async Task PayDebt(DebtItemViewModel item)
        {
            // The unpaid payment's type picks the matching public id on the booking, and any other
            // type yields null.
            string paymentId = item.UnpaidBooking.Payment.Type switch
            {
                PaymentType.CommissionDeposit => item.UnpaidBooking.Booking.DepositCommissionPublicId,
                PaymentType.CommissionFinalPayment => item.UnpaidBooking.Booking.FinalPaymentCommissionPublicId,
                PaymentType.OutfitterPayoutDeposit => item.UnpaidBooking.Booking.DepositPayoutPublicId,
                PaymentType.OutfitterPayoutFinalPayment => item.UnpaidBooking.Booking.FinalPaymentPayoutPublicId,
                _ => null
            };
            // When no id is found, nothing is opened.
            if (paymentId.IsEmpty()) return;
            // The single id is wrapped in an array for the payment options page, and Source
            // records that the request came from outstanding balances.
            var request = new PaymentOptionsViewRequest { PaymentIds = [paymentId], Source = StripeTransactionSource.OutstandingBalances };
            await NavigationService.Navigate<PaymentOptionsViewModel, PaymentOptionsViewRequest>(request);
        }
        
        public IMvxAsyncCommand CombinePaymentsCommand { get; private set; }
        
        private async Task CombinePayments()
        {
            await NavigationService.Navigate<CombinePaymentsViewModel>();
        }

        private void OnPaymentTransactionProcessed(PaymentTransactionProcessedEvent e)
        {
            // Any processed payment triggers a full refetch rather than a patch, because every
            // total and row comes from the server response.
            ExceptionGuardedCall(UpdateOutstandingBalance);
        }
    }
}

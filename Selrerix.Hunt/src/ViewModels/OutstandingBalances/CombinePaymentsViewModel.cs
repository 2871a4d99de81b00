/*
 * Lists the outfitter's unpaid bookings as selectable payment items and keeps the select-all flag,
 * running total and Pay button in step with the selection. The outstanding balance is fetched on
 * initialization and again on each processed-payment message, then rebuilt into PaymentItems. Each
 * item reports selection changes through a callback that recomputes the view state. Pay maps the
 * selected items to payment ids by payment type, creates one invoice and opens payment options
 * with its id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Selrerix.EnumHelpers;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Commands.Finance;
using Selrerix.Hunt.Commands.Outfitters.Outfitter;
using Selrerix.Hunt.Domain.Transactions;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Dto.Finance;
using Selrerix.Hunt.Dto.Outfitters;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.ViewModels.FinanceViewModels;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt.ViewModels.OutstandingBalances;

public class CombinePaymentsViewModel : PageViewModel
{
    /// <summary>
    /// UpdateViewState reads this balance's debt list for the currency sign, so it is set before
    /// any item exists.
    /// </summary>
    private GetOutstandingBalanceResponse _outstandingBalance;
    /// <summary>
    /// Kept so the subscription can be disposed once the view finishes.
    /// </summary>
    private readonly MvxSubscriptionToken _paymentTransactionProcessedEventToken;
    private readonly IOutfittersService _outfittersService;
    private readonly IFinanceService _financeService;
    private bool _paymentItemsVisible;
    private bool _allSelected;
    private PriceViewModel _totalAmount;
    private bool _payEnabled;

    public MvxObservableCollection<PaymentItemViewModel> PaymentItems { get; } = new();

    public CombinePaymentsViewModel(IOutfittersService outfittersService, IFinanceService financeService)
    {
        _outfittersService = outfittersService;
        _financeService = financeService;
        // The handler rebuilds the bound PaymentItems collection, so it is delivered on the main
        // thread.
        _paymentTransactionProcessedEventToken = Messenger.SubscribeOnMainThread<PaymentTransactionProcessedEvent>(OnPaymentTransactionProcessed);
        SelectPaymentItemCommand = CreateCommand<PaymentItemViewModel>("SelectPaymentItemCommand", SelectPaymentItem);
        ToggleSelectAllCommand = CreateCommand("ToggleSelectAllCommand", ToggleSelectAll);
        PayCommand = CreateLongOperationCommand("PayCommand", Pay);
    }

    public bool PaymentItemsVisible
    {
        get => _paymentItemsVisible;
        private set => SetProperty(ref _paymentItemsVisible, value);
    }

    public bool AllSelected
    {
        get => _allSelected;
        private set => SetProperty(ref _allSelected, value);
    }

    public PriceViewModel TotalAmount
    {
        get => _totalAmount;
        private set => SetProperty(ref _totalAmount, value);
    }

    public bool PayEnabled
    {
        get => _payEnabled;
        private set => SetProperty(ref _payEnabled, value);
    }

    public override Task Initialize()
    {
        // The first load uses the same guarded path as each processed-payment refresh.
        ExceptionGuardedCall(UpdatePaymentItems);
        return base.Initialize();
    }

    public override void ViewDestroy(bool viewFinishing = true)
    {
        base.ViewDestroy(viewFinishing);
        // A view destroyed without finishing keeps the subscription, so refreshes still arrive
        // when it returns.
        if (!viewFinishing)
            return;

        _paymentTransactionProcessedEventToken?.Dispose();
    }

    private async Task UpdatePaymentItems()
    {
        // Stored before rebuilding because item creation and the total both read it.
        _outstandingBalance = await _outfittersService.GetOutfitterOutstandingBalance(null);
        UpdatePaymentItems(_outstandingBalance.OutfitterDebtsList);
    }

    private void UpdatePaymentItems(IList<OutstandingBalanceDto.UnpaidBookingDto> outfitterDebts)
    {
        // An empty list clears all items, so any previous selection is dropped too.
        if (outfitterDebts.IsEmpty())
        {
            PaymentItems.Clear();
        }
        else
        {
            // The selection is captured before replacement and carried over by booking public id:
            // a selected booking that is still unpaid after a refresh comes back selected.
            var currentSelectedItems = PaymentItems.Where(x => x.Selected).ToList();
            // Debts with any pending transaction are not offered, so they cannot be added to a new
            // invoice.
            var items = outfitterDebts.Where(x => x.Payment.PendingTransactions.IsEmpty()).Select(x =>
                {
                    var viewModel = new PaymentItemViewModel(x, _outstandingBalance.MinCriticalOverdueInMonths, OnItemSelectedStateChanged);
                    if (currentSelectedItems.Any(y => y.UnpaidBooking.Booking.PublicId == x.Booking.PublicId))
                        viewModel.SetSelected(true);

                    return viewModel;
                }
            );
            PaymentItems.ReplaceWith(items);
        }

        // The list is shown after the first load even when it is empty.
        PaymentItemsVisible = true;
        // Recomputed after each rebuild because added or dropped items change the total and flags.
        UpdateViewState();
    }

    public IMvxCommand<PaymentItemViewModel> SelectPaymentItemCommand { get; private set; }

    private void SelectPaymentItem(PaymentItemViewModel item)
    {
        item.ToggleSelected();
    }

    public IMvxCommand ToggleSelectAllCommand { get; private set; }

    /// <summary>
    /// Flips based on the stored flag, not the items: with one of three items selected, AllSelected
    /// is false, so all three become selected.
    /// </summary>
    private void ToggleSelectAll()
    {
        if (_allSelected)
        {
            PaymentItems.ForEach(x => x.SetSelected(false));
            AllSelected = false;
        }
        else
        {
            PaymentItems.ForEach(x => x.SetSelected(true));
            AllSelected = true;
        }
    }

    private void UpdateViewState()
    {
        // An empty list gives AllSelected true, because All over no items is true, while Pay stays
        // disabled.
        AllSelected = PaymentItems.All(x => x.Selected);
        // The sign comes from the first fetched debt, including filtered ones, else from the
        // current currency; selected estimates of 120 and 80 give 200.
        TotalAmount = new PriceViewModel(_outstandingBalance.OutfitterDebtsList.FirstOrDefault()?.Payment.Currency.Sign ?? CurrencyService.CurrentCurrency.DisplayName(),
            PaymentItems.Where(x => x.Selected).Sum(x => x.UnpaidBooking.Payment.EstAmount));
        PayEnabled = PaymentItems.Any(x => x.Selected);
    }

    public IMvxAsyncCommand PayCommand { get; private set; }

    private async Task Pay()
    {
        // Types with no mapped id and empty ids are skipped; if none remain, no invoice is
        // created.
        var paymentIds = PaymentItems.Where(x => x.Selected).Select(GetPaymentId).Where(x => !x.IsEmpty()).ToArray();
        if (paymentIds.IsEmpty())
            return;

        // One invoice covers every collected id; only its id and the source go to the payment
        // options page.
        var invoice = await _financeService.CreateInvoice(paymentIds);
        var request = new PaymentOptionsViewRequest()
        {
            InvoiceId = invoice.InvoiceId,
            Source = StripeTransactionSource.OutstandingBalances
        };
        await NavigationService.Navigate<PaymentOptionsViewModel, PaymentOptionsViewRequest>(request);
    }

    /// <summary>
    /// Uses the booking public id that matches the commission deposit, final payment or payout
    /// type; any other type gives null, which Pay drops.
    /// </summary>
    private string GetPaymentId(PaymentItemViewModel item) =>
        item.UnpaidBooking.Payment.Type switch
        {
            PaymentType.HunterToOutfitterCommissionDeposit => item.UnpaidBooking.Booking.DepositCommissionPublicId,
            PaymentType.HunterToOutfitterCommissionFinalPayment => item.UnpaidBooking.Booking.FinalPaymentCommissionPublicId,
            PaymentType.OutfitterToHunterCommissionDepositPayout => item.UnpaidBooking.Booking.DepositPayoutPublicId,
            PaymentType.OutfitterToHunterCommissionFinalPaymentPayout => item.UnpaidBooking.Booking.FinalPaymentPayoutPublicId,
            _ => null
        };

    private void OnItemSelectedStateChanged(bool selected)
    {
        UpdateViewState();
    }

    /// <summary>
    /// A processed payment can change which debts are unpaid or pending, so the whole list is
    /// fetched again.
    /// </summary>
    private void OnPaymentTransactionProcessed(PaymentTransactionProcessedEvent e)
    {
        ExceptionGuardedCall(UpdatePaymentItems);
    }
}

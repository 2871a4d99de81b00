/*
 * Builds the display state for one unpaid booking: debt category, dates, hunter name, commission
 * label, amount, fee text and due date, plus which of three status indicators is shown. Both
 * commands forward to commands supplied by the owner, passing this item so the owner knows which
 * debt was acted on. The booking data stays available to the owner through UnpaidBooking.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Selrerix.EnumHelpers;
using Selrerix.Finance;
using Selrerix.Hunt.Dto.Outfitters;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Selrerix.Mobile.Extensions;
using Humanizer;
using MvvmCross.Commands;

namespace Selrerix.Hunt.ViewModels.OutstandingBalances;

public class DebtItemViewModel : ItemViewModel
{
    private string _bookingId;
    private DebtType _debtType;
    private string _debtTypeTitle;
    private string _hunt;
    private string _dates;
    private string _hunter;
    private string _commission;
    private PriceViewModel _amount;
    private string _percent;
    private string _payTill;
    private bool _payVisible;
    private bool _expectPaymentVisible;
    private bool _inProgressVisible;

    public DebtItemViewModel(OutstandingBalanceDto.UnpaidBookingDto unpaidBooking, bool selrerixDebt, int minCriticalOverdueInMonths, IMvxAsyncCommand<DebtItemViewModel> showBookingDetailsCommand, IMvxAsyncCommand<DebtItemViewModel> payDebtCommand)
    {
        BookingId = unpaidBooking.Booking.PublicId;
        // Set before the title because DebtTypeTitle humanizes the stored field.
        DebtType = GetDebtType(selrerixDebt, minCriticalOverdueInMonths, unpaidBooking);
        DebtTypeTitle = _debtType.Humanize();
        Hunt = unpaidBooking.Booking.HuntName;
        // Both dates use abbreviated month, day and four-digit year, joined by a dash.
        Dates = $"{unpaidBooking.Booking.ArrivalDate:MMM d, yyyy} - {unpaidBooking.Booking.DepartureDate:MMM d, yyyy}";
        Hunter = unpaidBooking.Booking.CustomerFirstName + " " + unpaidBooking.Booking.CustomerLastName;
        Commission = unpaidBooking.Payment.Type.DisplayName();
        Amount = new PriceViewModel(unpaidBooking.Payment.Currency, unpaidBooking.Payment.EstAmount);
        // N0 rounds the fee to a whole percent, so 12.6 shows as 13; a null base amount leaves
        // only the sign after "of".
        Percent = $"{unpaidBooking.Booking.SelrerixFeePercent:N0}% of {unpaidBooking.Payment.BaseAmountCurrency.Sign}{unpaidBooking.Payment.BaseAmount?.ToPriceString()}";
        PayTill = $"Pay till {unpaidBooking.Payment.EstDate:MMM d, yyyy}";
        // The view binds parameterless commands while the owner's command still receives this
        // item.
        ShowBookingDetailsCommand = new MvxAsyncCommand(() => showBookingDetailsCommand.ExecuteAsync(this));
        PayDebtCommand = new MvxAsyncCommand(() => payDebtCommand.ExecuteAsync(this));
        // A Selrerix debt shows only the expect-payment indicator. Otherwise Pay shows when no
        // pending transaction is in progress and the in-progress indicator when at least one is,
        // so exactly one of the two is visible. With no pending transactions, All is true and Any
        // is false, so Pay shows.
        PayVisible = !selrerixDebt && unpaidBooking.Payment.PendingTransactions.All(x => x.State != TransactionState.InProgress);
        ExpectPaymentVisible = selrerixDebt;
        InProgressVisible = !selrerixDebt && unpaidBooking.Payment.PendingTransactions.Any(x => x.State == TransactionState.InProgress);
        UnpaidBooking = unpaidBooking;
    }

    public string BookingId
    {
        get => _bookingId;
        private set => SetProperty(ref _bookingId, value);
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

    public string Hunt
    {
        get => _hunt;
        private set => SetProperty(ref _hunt, value);
    }

    public string Dates
    {
        get => _dates;
        private set => SetProperty(ref _dates, value);
    }

    public string Hunter
    {
        get => _hunter;
        private set => SetProperty(ref _hunter, value);
    }

    public string Commission
    {
        get => _commission;
        private set => SetProperty(ref _commission, value);
    }

    public PriceViewModel Amount
    {
        get => _amount;
        private set => SetProperty(ref _amount, value);
    }

    public string Percent
    {
        get => _percent;
        private set => SetProperty(ref _percent, value);
    }

    public string PayTill
    {
        get => _payTill;
        private set => SetProperty(ref _payTill, value);
    }

    public bool PayVisible
    {
        get => _payVisible;
        private set => SetProperty(ref _payVisible, value);
    }

    public bool ExpectPaymentVisible
    {
        get => _expectPaymentVisible;
        private set => SetProperty(ref _expectPaymentVisible, value);
    }

    public bool InProgressVisible
    {
        get => _inProgressVisible;
        private set => SetProperty(ref _inProgressVisible, value);
    }

    public IMvxAsyncCommand ShowBookingDetailsCommand { get; private set; }

    public IMvxAsyncCommand PayDebtCommand { get; private set; }

    /// <summary>
    /// Keeps the source record so the owner can reach booking and payment data behind this row.
    /// </summary>
    internal OutstandingBalanceDto.UnpaidBookingDto UnpaidBooking { get; private set; }

    /// <summary>
    /// Checks run in order: a Selrerix debt wins; a due date of today or later (local date only)
    /// gives ToBePaid; an overdue count at or above the threshold gives Critical; anything else is
    /// Debt. With a threshold of 3 and a past due date, 3 months overdue gives Critical and 2 gives
    /// Debt.
    /// </summary>
    private DebtType GetDebtType(bool selrerixDebt, int minCriticalOverdueInMonths, OutstandingBalanceDto.UnpaidBookingDto unpaidBooking)
    {
        if (selrerixDebt) return DebtType.SelrerixDebt;
        if (unpaidBooking.Payment.EstDate.Date >= DateTime.Now.Date) return DebtType.ToBePaid;
        if (unpaidBooking.OverdueInMonths >= minCriticalOverdueInMonths) return DebtType.Critical;
        return DebtType.Debt;
    }
}

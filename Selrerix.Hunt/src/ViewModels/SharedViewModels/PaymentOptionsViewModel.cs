/*
 * Lists the payment methods available for a set of payments or an invoice, and acts on the option
 * the user picks. Prepare stores the payment ids, invoice id and transaction source from the
 * request. Initialize then loads the methods through the finance service and rebuilds OptionItems,
 * so Prepare has to run first. Selecting an item either expands its details or starts a Stripe
 * transaction and opens the Stripe session page. A command shared by all items downloads the
 * invoice PDF and previews it.
 */
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Commands.Finance;
using Selrerix.Hunt.Models;
using Selrerix.Hunt.Services;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Selrerix.Hunt.ViewModels.SharedViewModels
{
    public class PaymentOptionsViewModel : PageViewModel<PaymentOptionsViewRequest>
    {
        private IList<string> _paymentIds;
        private string _invoiceId;
        private StripeTransactionSource _source;
        private GetAvailablePaymentMethodsResponse _paymentMethods;
        private readonly IFinanceService _financeService;

        /// <summary>
        /// Raised after an item's details are toggled, so the view can react to the item whose
        /// visibility changed.
        /// </summary>
        public event Action PaymentDetailsToggled;

        public MvxObservableCollection<PaymentOptionItemViewModel> OptionItems { get; } = new MvxObservableCollection<PaymentOptionItemViewModel>();

        public PaymentOptionsViewModel(IFinanceService financeService)
        {
            _financeService = financeService;

            SelectOptionCommand = CreateAsyncCommand<PaymentOptionItemViewModel>(nameof(SelectOptionCommand), SelectOption);
            ShareInvoiceCommand = CreateAsyncCommand(nameof(ShareInvoiceCommand), ShareInvoice);
            CloseCommand = CreateAsyncCommand(nameof(CloseCommand), Close);
        }

        public override void Prepare(PaymentOptionsViewRequest parameter)
        {
            base.Prepare(parameter);

            _paymentIds = parameter.PaymentIds;
            _invoiceId = parameter.InvoiceId;
            _source = parameter.Source;
        }

        public override Task Initialize()
        {
            ExceptionGuardedCall(UpdatePaymentMethods);
            return base.Initialize();
        }

        public IMvxAsyncCommand<PaymentOptionItemViewModel> SelectOptionCommand { get; private set; }
        /// <summary>
        /// Items that carry details act as expandable entries and never start a payment. The
        /// transaction stays null if the guarded call does not complete the assignment, and in that
        /// case the page stays open and nothing else happens.
        /// </summary>
        private async Task SelectOption(PaymentOptionItemViewModel item)
        {
            if (item.PaymentDetails != null)
            {
                item.TogglePaymentDetails();
                PaymentDetailsToggled?.Invoke();
                return;
            }

            StartStripeTransactionResponse transaction = null;

            await LongOperationGuardedCall(async () =>
            {
                transaction = await _financeService.StartStripeTransaction(_paymentIds, _invoiceId, _source, item.PaymentMethod.PaymentMethod);
            }, "Please wait...");

            if (transaction == null)
                return;

            await NavigationService.Close(this);
            UserInteraction.OpenStripeSessionPage(transaction.StripeSessionUrl);
        }

        public IMvxAsyncCommand ShareInvoiceCommand { get; private set; }
        /// <summary>
        /// The file path stays null when the guarded download does not complete, and IsEmpty
        /// decides whether a preview is shown. The single file is passed both as the file to show
        /// and as the whole list.
        /// </summary>
        private async Task ShareInvoice()
        {
            string invoiceFilePath = null;

            await LongOperationGuardedCall(async () =>
            {
                invoiceFilePath = await _financeService.GetPaymentsPdf(_paymentIds, _invoiceId);
            }, "Downloading file...");

            if (invoiceFilePath.IsEmpty())
                return;

            UserInteraction.ShowPreview(invoiceFilePath, new List<string> { invoiceFilePath });
        }

        public IMvxAsyncCommand CloseCommand { get; private set; }
        private async Task Close()
        {
            await NavigationService.Close(this);
        }

        private async Task UpdatePaymentMethods()
        {
            _paymentMethods = await _financeService.GetAvailablePaymentMethods(_paymentIds, _invoiceId);
            UpdatePaymentOptionItems();
        }

        /// <summary>
        /// Each load builds new item view models, so any expanded details collapse again.
        /// ReplaceWith swaps the contents in place, so the view stays bound to the same get-only
        /// OptionItems instance.
        /// </summary>
        private void UpdatePaymentOptionItems()
        {
            var optionItems = _paymentMethods.PaymentMethods
                .Select(x => new PaymentOptionItemViewModel(x, ShareInvoiceCommand));

            OptionItems.ReplaceWith(optionItems);
        }
    }
}

/*
 * Payment contract over sets of payment ids, most calls also taking an invoice id: start and
 * process Stripe transactions, list payment methods, get a PDF, and create an invoice.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Selrerix.Finance;
using Selrerix.Hunt.Commands.Finance;
using Selrerix.Hunt.Models;

namespace Selrerix.Hunt.Services;

public interface IFinanceService
{
    /// <summary>
    /// The source names the transaction origin, a booking deposit or outstanding balances, or None.
    /// </summary>
    Task<StartStripeTransactionResponse> StartStripeTransaction(IEnumerable<string> paymentIds, string invoiceId,
        StripeTransactionSource source, PaymentMethod paymentMethod);

    Task ProcessTransaction(string transactionId);

    Task<GetAvailablePaymentMethodsResponse> GetAvailablePaymentMethods(IEnumerable<string> paymentIds, string invoiceId);
    
    Task<string> GetPaymentsPdf(IEnumerable<string> paymentIds, string invoiceId);

    Task<CreateInvoiceResponse> CreateInvoice(IEnumerable<string> paymentIds);
}

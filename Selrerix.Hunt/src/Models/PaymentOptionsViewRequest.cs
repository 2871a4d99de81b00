/*
 * Payment ids, an invoice id and a StripeTransactionSource for the payment options view.
 */
using System.Collections.Generic;

namespace Selrerix.Hunt.Models
{
	public class PaymentOptionsViewRequest
	{
		public IList<string> PaymentIds { get; set; }

		public string InvoiceId { get; set; }

		public StripeTransactionSource Source { get; set; }
	}
}

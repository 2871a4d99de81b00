/*
 * Transaction id, session URL and return URL for a Stripe payment view.
 */
namespace Selrerix.Hunt.Models
{
	public class StripePaymentViewRequest
	{
		public string TransactionId { get; set; }

		public string SessionUrl { get; set; }

		public string ReturnUrl { get; set; }
	}
}

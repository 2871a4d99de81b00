/*
 * Identifies a receipt by booking id and a key string.
 */
namespace Selrerix.Hunt.Models
{
	public class ReceiptViewRequest
	{
		public string BookingId { get; set; }

		public string Key { get; set; }
	}
}

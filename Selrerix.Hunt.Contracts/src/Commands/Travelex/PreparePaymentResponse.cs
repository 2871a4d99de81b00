/*
 * Returns the payment manifest as a single string.
 */
namespace Selrerix.Hunt.Commands.Travelex
{
  public class PreparePaymentResponse : ISelrerixResponse
  {
    public string PaymentManifest { get; set; }
  }
}

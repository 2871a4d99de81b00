/*
 * Asks for a payment manifest for the plan given by PlanCode.
 */
namespace Selrerix.Hunt.Commands.Travelex
{
  public class PreparePaymentRequest : ISelrerixRequest<PreparePaymentResponse>
  {
    public string PlanCode { get; set; }
  }
}

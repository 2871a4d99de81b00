/*
 * Confirmation of an issued policy: the confirmation number, the order, effective and expiry
 * dates, support text, the traveler's name and country, and the PolicyRate.
 */
namespace Selrerix.Hunt.Commands.Travelex;

public class IssuePolicyResponse : ISelrerixResponse
{
  public string ConfirmationNumber { get; set; }
  public DateTime OrderDate { get; set; }
  public DateTime EffectiveDate { get; set; }
  public DateTime ExpireDate { get; set; }
  public string CustomerSupport { get; set; }
  public string TravelerFirstName { get; set; }
  public string TravelerLastName { get; set; }
  public string TravelerCountry { get; set; }

  public decimal PolicyRate { get; set; }
}

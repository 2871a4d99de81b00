/*
 * Issues a policy from the shared plan and traveler fields of PolicyBaseRequest, plus a rate and
 * card details. Location and agent are attached through Extend.
 */
using Selrerix.GeoIP;
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Travelex;

public class IssuePolicyRequest : PolicyBaseRequest, ISelrerixRequest<IssuePolicyResponse>
{
  public void Extend(GeoInformation userLocation, SelrerixAgent selrerixAgent)
  {
    UserLocation = userLocation;
    SelrerixAgent = selrerixAgent;
  }

  public GeoInformation UserLocation { get; private set; }
  public SelrerixAgent SelrerixAgent { get; private set; }

  public decimal PolicyRate { get; set; }
  public string CreditCardType { get; set; }
  public string CreditCardHolderName { get; set; }
  public DateTime CreditCardExpirationDate { get; set; }
  /// <summary>
  /// The card is carried as a token string rather than as a card number.
  /// </summary>
  public string CreditCardToken { get; set; }
}

/*
 * A quote for a policy: an overall Rate, dates, a base amount, optional tax, the plan's code and
 * name, and a breakdown per traveler.
 */
namespace Selrerix.Hunt.Commands.Travelex;

public class RatePolicyResponse : ISelrerixResponse
{
  public decimal Rate { get; set; }
  public DateTime OrderDate { get; set; }
  public DateTime EffectiveDate { get; set; }
  public DateTime ExpireDate { get; set; }
  public string CustomerSupport { get; set; }
  public decimal BasePlanAmount { get; set; }
  /// <summary>
  /// Nullable, so a quote may carry no tax amount at all.
  /// </summary>
  public decimal? TaxAmount { get; set; }
  public string PlanCode { get; set; }
  public string PlanName { get; set; }
  public IList<TravelerRateDto> TravelerRates { get; set; }

  /// <summary>
  /// One entry per traveler, with a name, the trip cost and that traveler's rate.
  /// </summary>
  public class TravelerRateDto
  {
    public string Name { get; set; }
    public decimal TripCost { get; set; }
    public decimal Rate { get; set; }
  }
}

/*
 * Describes the plans on offer. Each PlanDto bundles a rate, a list of coverages, limits on
 * travelers and trip length, benefits and linked documents.
 */
using System.Text.Json.Serialization;

namespace Selrerix.Hunt.Commands.Travelex;

public class GetPlansResponse : ISelrerixResponse
{
  public List<PlanDto> Plans { get; set; }

  public class PlanDto
  {
    public string Name { get; set; }                      // Plan names
    public string Code { get; set; }
    public string Group { get; set; }

    public RateDto Rate { get; set; }
    public List<CoverageDto> Coverages { get; set; }

    /// <summary>
    /// Non-nullable, so an unset date defaults to DateTime.MinValue.
    /// </summary>
    public DateTime EffectiveDate { get; set; }
    public DetailsDto Details { get; set; }

    public List<BenefitDto> Benefits { get; set; }
    public List<DocumentDto> Documents { get; set; }
  }

  public class RateDto
  {
    public decimal BaseRate { get; set; }                  // Base rate
    /// <summary>
    /// Options are untyped objects, so consumers must inspect each entry's runtime shape.
    /// </summary>
    public List<object> Options { get; set; }
  }

  public class CoverageDto
  {
    /// <summary>
    /// Coverage codes are strings, just as PolicyBaseRequest.PlanCoverages is a list of strings.
    /// </summary>
    public string CoverageCode { get; set; }
    public string Description { get; set; }
  }

  public class DetailsDto
  {
    public int MinTravelers { get; set; }
    public int MaxTravelers { get; set; }
    /// <summary>
    /// Limits on traveler count and trip length, given as plain integers with no unit stated here.
    /// </summary>
    public int MaxTripLength { get; set; }
  }

  public class BenefitDto
  {
    public string Name { get; set; }
    public string Coverage { get; set; }
  }

  public class DocumentDto
  {
    public string Name { get; set; }
    public string Url { get; set; }
  }
}

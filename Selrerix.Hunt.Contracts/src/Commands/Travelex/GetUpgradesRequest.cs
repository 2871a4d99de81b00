/*
 * Asks for plan upgrades using the same booking and traveler fields as GetPlansRequest, plus a
 * PlanCode that only Extend can set.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Travelex;

public class GetUpgradesRequest : ISelrerixRequest<GetUpgradesResponse>
{
  public void Extend(string planCode)
  {
    PlanCode = planCode;
  }

  public string BookingId { get; set; }
  public int TravelerAge { get; set; }
  public int TravelerUsStateId { get; set; }

  public string PlanCode { get; private set; }
}

/*
 * Requests plans for a booking, given one traveler's age and a US state id.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Travelex;
public class GetPlansRequest : ISelrerixRequest<GetPlansResponse>
{
  public string BookingId { get; set; }
  public int TravelerAge { get; set; }
  public int TravelerUsStateId { get; set; }
}

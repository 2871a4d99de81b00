/*
 * Abstract base for RatePolicyRequest and IssuePolicyRequest. It holds the booking, the chosen
 * plan code, group and coverages, and the list of travelers.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Commands.Travelex
{
  public abstract class PolicyBaseRequest
  {
    public string BookingId { get; set; }

    public string PlanCode { get; set; }
    public string PlanGroup { get; set; }
    public IList<string> PlanCoverages { get; set; }

    public List<TravelerDto> Travelers { get; set; }

    public class TravelerDto
    {
      public string FirstName { get; set; }
      public string LastName { get; set; }
      public DateTime DateOfBirth { get; set; }
      /// <summary>
      /// Marks the primary traveler; nothing here limits how many entries set it.
      /// </summary>
      public bool IsPrimary { get; set; }
      public string Address1 { get; set; }
      public string Address2 { get; set; }
      public string City { get; set; }
      /// <summary>
      /// Nullable, so a traveler may have no state id.
      /// </summary>
      public int? StateId { get; set; }
      public string Zipcode { get; set; }
      public string PhoneNumber { get; set; }
      public string PhoneNumberType { get; set; }
    }
  }
}

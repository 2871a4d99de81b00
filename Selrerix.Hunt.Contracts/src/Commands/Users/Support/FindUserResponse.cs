/*
 * Extends UserDto with contact data, roles, login providers, activity dates and account state.
 */
using Selrerix.Hunt.Dto;

namespace Selrerix.Hunt.Commands.Users.Support
{
  public class FindUserResponse : UserDto, ISelrerixResponse
  {
    public string Email { get; set; }
    public string PhoneNumber { get; set; }
    public IList<string> Roles { get; set; }

    public DateTime? CreateDate { get; set; }
    public string GeoLocation { get; set; }
    public IList<string> LoginProviders { get; set; }
    public DateTime? LastSessionDate { get; set; }
    /// <summary>
    /// Unlike the other dates it is not nullable, so a missing value shows as DateTime.MinValue.
    /// </summary>
    public DateTime LastActivityDate { get; set; }
    public DateTime? LastMobileActivityDate { get; set; }

    public bool EmailConfirmed { get; set; }
    public bool IsLockedOut { get; set; }
  }
}

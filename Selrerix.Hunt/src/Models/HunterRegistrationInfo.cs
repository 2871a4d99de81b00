/*
 * Hunter sign-up data; an empty password marks the registration as email-based.
 */
using Selrerix.ExternalTypeExtensions;

namespace Selrerix.Hunt.Models;

public class HunterRegistrationInfo
{
    public string Email { get; set; }

    public string FirstName { get; set; }

    public string LastName { get; set; }

    public string Password { get; set; }

    public bool EmailRegistration => Password.IsEmpty();
}

/*
 * A user's profile fields and role names. Only UserName has a null! initializer; the others,
 * including the Roles array, default to null.
 */
namespace Selrerix.Hunt.Api.Models.Authentication;

public class UserDetails
{
    public string UserName { get; set; } = null!;

    public string DisplayName { get; set; }

    public string PhotoUrl { get; set; }

    public string FirstName { get; set; }

    public string LastName { get; set; }

    public string Phone { get; set; }

    public string[] Roles { get; set; }
}

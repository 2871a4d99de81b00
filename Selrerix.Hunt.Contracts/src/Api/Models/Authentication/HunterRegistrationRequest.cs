/*
 * Registration input checked by DataAnnotations: Email up to 200 characters, Password 6 to 50,
 * FirstName required. In the error templates, {0} is the property name, {1} the maximum and {2}
 * the minimum. HunterRegistrationResponse carries only a ConfirmEmail flag.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Api.Models.Authentication;

public class HunterRegistrationRequest
{
    [Required]
    [StringLength(200, ErrorMessage = "The {0} cannot be longer than {1} characters.")]
    [DataType(DataType.EmailAddress)]
    public string Email { get; set; }

    [Required]
    [StringLength(50, ErrorMessage = "The {0} must be from {2} to {1} characters long.", MinimumLength = 6)]
    [DataType(DataType.Password)]
    public string Password { get; set; }

    [Required]
    public string FirstName { get; set; }

    public string LastName { get; set; }

    public int TimezoneOffset { get; set; }
}

public class HunterRegistrationResponse
{
    public bool ConfirmEmail { get; set; }
}

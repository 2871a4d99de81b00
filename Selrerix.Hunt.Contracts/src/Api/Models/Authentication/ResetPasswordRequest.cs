/*
 * Carries the three values a password reset needs; Required rejects a null, empty or whitespace
 * string in any of them.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Api.Models.Authentication;

public class ResetPasswordRequest
{
    [Required]
    public string Email { get; set; }

    [Required]
    public string Token { get; set; }

    [Required]
    public string Password { get; set; }
}

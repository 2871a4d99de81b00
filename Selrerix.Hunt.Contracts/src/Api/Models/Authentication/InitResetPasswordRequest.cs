/*
 * Starts a password reset for a required Email, with an optional ReturnUrl.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Api.Models.Authentication;

public class InitResetPasswordRequest
{
    [Required]
    public string Email { get; set; }

    public string ReturnUrl { get; set; }
}

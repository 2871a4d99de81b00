/*
 * Pairs a required Email with the reset Pin to be checked.
 */
using System.ComponentModel.DataAnnotations;

namespace Selrerix.Hunt.Api.Models.Authentication;

public class ValidatePasswordResetPinRequest
{
    [Required]
    public string Email { get; set; }

    [Required]
    public string Pin { get; set; }
}

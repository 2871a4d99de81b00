/*
 * Holds the Token returned once a reset PIN is validated.
 */
namespace Selrerix.Hunt.Api.Models.Authentication;

public class ValidatePasswordResetPinResponse
{
    public string Token { get; set; }
}

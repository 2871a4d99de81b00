/*
 * Checks a reset-password token against an email; this request has no Extend step.
 */
namespace Selrerix.Hunt.Commands.Security;

public class ValidateResetPasswordTokenRequest : ISelrerixRequest<VoidResponse>
{
    public string Email { get; set; }
    public string Token { get; set; }
}

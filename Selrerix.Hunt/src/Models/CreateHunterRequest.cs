namespace Selrerix.Hunt.Commands.Hunters;

/// <summary>
/// Email-only hunter sign-up: the server creates a hunter without a password and sends a pin to
/// the email, which then serves to log in. AccountService.RegisterHunter sends it.
/// </summary>
public class CreateHunterRequest : ISelrerixRequest<VoidResponse>
{
    public string Email { get; set; }

    public string FirstName { get; set; }

    public string LastName { get; set; }
}

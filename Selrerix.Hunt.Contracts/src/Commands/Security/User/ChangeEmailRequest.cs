/*
 * Changes the email of the user that Extend names, using a new address and a token.
 */
namespace Selrerix.Hunt.Commands.Security.User;

public class ChangeEmailRequest : ISelrerixRequest<VoidResponse>
{
    public string UserName { get; private set; }
    public string NewEmail { get; set; }
    public string Token { get; set; }

    public void Extend(string userName)
    {
        UserName = userName;
    }
}

/*
 * Asks for a change-email token for a new address and a return URL; Extend supplies the user name
 * and the UsePin flag.
 */
namespace Selrerix.Hunt.Commands.Security.User;

public class SendChangeEmailTokenRequest : ISelrerixRequest<VoidResponse>
{
    public string UserName { get; private set; }
    public bool UsePin { get; private set; }
    public string NewEmail { get; set; }
    public string ReturnUrl { get; set; }

    public void Extend(string userName, bool usePin)
    {
        UserName = userName;
        UsePin = usePin;
    }
}

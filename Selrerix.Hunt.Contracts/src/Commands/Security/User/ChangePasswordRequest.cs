/*
 * Changes the password of the user that Extend names, carrying both the current and the new
 * password.
 */
namespace Selrerix.Hunt.Commands.Security.User;

public class ChangePasswordRequest : ISelrerixRequest<VoidResponse>
{
    public string UserName { get; private set; }
    public string CurrentPassword { get; set; }
    public string NewPassword { get; set; }

    public void Extend(string userName)
    {
        UserName = userName;
    }
}

/*
 * Unlike ChangePasswordRequest, this carries no current password, only the user that Extend names
 * and the new password.
 */
namespace Selrerix.Hunt.Commands.Security.User;

public class SetPasswordRequest : ISelrerixRequest<VoidResponse>
{
    public string UserName { get; private set; }
    public string Password { get; set; }

    public void Extend(string userName)
    {
        UserName = userName;
    }
}

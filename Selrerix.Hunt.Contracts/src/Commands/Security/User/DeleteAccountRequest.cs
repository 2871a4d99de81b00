/*
 * Deletes the account of the user that Extend names; Email has a public setter and travels
 * alongside.
 */
namespace Selrerix.Hunt.Commands.Security.User;

public class DeleteAccountRequest : ISelrerixRequest<VoidResponse>
{
    public string UserName { get; private set; }
    public string Email { get; set; }

    public void Extend(string userName)
    {
        UserName = userName;
    }
}

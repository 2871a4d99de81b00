/*
 * Revokes the given refresh token for the user that Extend names.
 */
namespace Selrerix.Hunt.Commands.Security.User;

public class RevokeRefreshTokenRequest : ISelrerixRequest<VoidResponse>
{
    public string UserName { get; private set; }
    public string RefreshToken { get; set; }

    public void Extend(string userName)
    {
        UserName = userName;
    }
}

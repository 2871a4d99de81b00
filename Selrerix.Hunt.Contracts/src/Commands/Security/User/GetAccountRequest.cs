/*
 * Fetches the account for a user name. Extend may also pass a role set, which is null when
 * omitted.
 */
using System.Collections.Generic;

namespace Selrerix.Hunt.Commands.Security.User;

public class GetAccountRequest : ISelrerixRequest<GetAccountResponse>
{
    public string UserName { get; private set; }
    public ISet<string> UserRoles { get; private set; }

    public void Extend(string userName, ISet<string>? userRoles = null)
    {
        UserName = userName;
        UserRoles = userRoles;
    }
}

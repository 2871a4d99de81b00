using System.Collections.Generic;
using System.Linq;
using Selrerix.GeoIP;

namespace Selrerix;

/// <summary>
/// The user a request is made for.
/// </summary>
public class UserInfo : IUserInfo
{
    public string Name { get; init; }
    public ISet<string> Roles { get; init; } = new HashSet<string>();
    public string IPAddress { get; init; }
    public string UserAgent { get; init; }
    public GeoInformation Location { get; init; }
    public SelrerixAgent SelrerixAgent { get; init; }

    public bool IsInRole(string role) => Roles.Contains(role);

    public UserInfo GetAltRoleCopy(string newRole) =>
        new() { Name = Name, Roles = new HashSet<string> { newRole }, IPAddress = IPAddress, UserAgent = UserAgent, Location = Location, SelrerixAgent = SelrerixAgent };
}

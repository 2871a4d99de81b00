/*
 * Describes the current user: name, roles, client address, agent, location and role checks.
 */
using System.Collections.Generic;
using Selrerix.GeoIP;

namespace Selrerix;

public interface IUserInfo
{
    string Name { get; }
    /// <summary>
    /// Roles is a set, so each role name appears at most once.
    /// </summary>
    ISet<string> Roles { get; }
    string IPAddress { get; }
    string UserAgent { get; }
    GeoInformation Location { get; }
    SelrerixAgent SelrerixAgent { get; }
    bool IsInRole(string role);
    UserInfo GetAltRoleCopy(string newRole);
}

/*
 * Version check request whose agent and version string have private setters and are assigned
 * together by Extend. Version is null until then.
 */
namespace Selrerix.Hunt.Commands.MobileApp;

public class CheckMobileAppVersionRequest : ISelrerixRequest<CheckMobileAppVersionResponse>
{
    public SelrerixAgent SelrerixAgent { get; private set; }
    public string Version { get; private set; } = null!;

    public void Extend(SelrerixAgent selrerixAgent, string version)
    {
        SelrerixAgent = selrerixAgent;
        Version = version;
    }
}

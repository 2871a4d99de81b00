/*
 * Two separate flags reporting whether the app version is outdated or unsupported.
 */
namespace Selrerix.Hunt.Commands.MobileApp;

public class CheckMobileAppVersionResponse : ISelrerixResponse
{
    public bool IsOutdated { get; set; }
    public bool IsUnsupported { get; set; }
}

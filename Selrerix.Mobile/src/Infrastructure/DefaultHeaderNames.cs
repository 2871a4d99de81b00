/*
 * Constant header names for the agent and the mobile app version.
 */
namespace Selrerix.Mobile.Infrastructure;

public static class DefaultHeaderNames
{
    public const string SelrerixAgentHeaderName = "SELRERIX-Agent";
    public const string SelrerixAppVersionHeaderName = "SELRERIX-MobileAppVersion";
}

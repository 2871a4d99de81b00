/*
 * Lists the three app environments; default(AppEnvironment) is Local.
 */
namespace Selrerix.Mobile.Infrastructure;

public enum AppEnvironment
{
    Local,
    Test,
    Prod
}

/*
 * Lists three social platforms: Facebook, Google and Apple; Facebook is the default.
 */
namespace Selrerix.Mobile.Infrastructure;

public enum SocialPlatform
{
    Facebook,
    Google,
    Apple
}
